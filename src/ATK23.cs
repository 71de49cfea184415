/*
 * Boss animation state: entering sets _isLooping and _playOnce and plays the ATK23 frames with
 * ATKTicks23; Update and Exit do nothing.
 */
using UnityEngine;

public class ATK23 : IState
{
    private BossAnime _boss;

    public ATK23(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = true;
        _boss._playOnce = true;
        _boss.SetAnimation(_boss.ATK23, BossAnime.Instance.ATKTicks23);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
