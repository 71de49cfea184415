/*
 * Boss animation state: entering clears _isLooping, leaves _playOnce unchanged, and plays ATKbust
 * with BustTicks.
 */
using UnityEngine;

public class Bust : IState
{
    private BossAnime _boss;

    public Bust(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = false;
        _boss.SetAnimation(_boss.ATKbust, BossAnime.Instance.BustTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
