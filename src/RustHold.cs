/*
 * Boss animation state: entering clears _isLooping, leaves _playOnce unchanged, and plays rust0
 * with RustHoldTicks.
 */
using UnityEngine;

public class RustHold : IState
{
    private BossAnime _boss;

    public RustHold(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = false;
        _boss.SetAnimation(_boss.rust0, BossAnime.Instance.RustHoldTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
