/*
 * Boss animation state used when idle or airborne: entering clears _isLooping and _playOnce and
 * plays frames with StnadTicks.
 */
using UnityEngine;

public class BossStand : IState
{
    private BossAnime _boss;

    public BossStand(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = false;
        _boss._playOnce = false;
        _boss.SetAnimation(_boss.frames, BossAnime.Instance.StnadTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
