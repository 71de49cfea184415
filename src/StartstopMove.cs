/*
 * Animation state entered by BossMOVE's StartstopMOVE before it picks walking or standing;
 * entering clears _isLooping and _playOnce and plays stopmoveFrames with StartStopMoveTicks.
 */
using UnityEngine;

public class StartstopMove : IState
{
    private BossAnime _boss;

    public StartstopMove(BossAnime boss)
    { 
        _boss = boss;
    }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = false;
        _boss._playOnce = false;
        _boss.SetAnimation(_boss.stopmoveFrames, BossAnime.Instance.StartStopMoveTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
