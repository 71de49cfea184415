/*
 * Boss animation state: entering sets _isLooping and _playOnce and plays startatkFrames with
 * StartATKTicks; Update and Exit do nothing.
 */
using UnityEngine;

public class StartATK : IState
{
    private BossAnime _boss;

    public StartATK(BossAnime boss)
    { 
        _boss = boss;
    }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = true;
        _boss._playOnce = true;
        _boss.SetAnimation(_boss.startatkFrames, BossAnime.Instance.StartATKTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
