/*
 * Animation state used by BossMOVE at full walking speed: entering sets _isLooping, clears
 * _playOnce and plays walkFrames with MoveTicks.
 */
using UnityEngine;

public class BossMove : IState
{
    private BossAnime _boss;

    public BossMove(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = true;
        _boss._playOnce = false;
        _boss.SetAnimation(_boss.walkFrames, BossAnime.Instance.MoveTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
