/*
 * Boss animation state: entering clears _isLooping, leaves _playOnce as it was, and plays the ATK
 * frames with ATKTicks01.
 */
using UnityEngine;

public class ATK01 : IState
{
    private BossAnime _boss;

    public ATK01(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = false;
        _boss.SetAnimation(_boss.ATK, BossAnime.Instance.ATKTicks01);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
