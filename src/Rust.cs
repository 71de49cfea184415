/*
 * Boss animation state: entering sets _isLooping and _playOnce and plays rust12 with RustTicks;
 * Update and Exit do nothing.
 */
using UnityEngine;

public class Rust : IState
{
    private BossAnime _boss;

    public Rust(BossAnime boss) { _boss = boss; }
    // ùª¤·
    public void Enter()
    {
        _boss._isLooping = true;
        _boss._playOnce = true;
        _boss.SetAnimation(_boss.rust12, BossAnime.Instance.RustTicks);
    }
    // Å°à╗
    public void Update() { }

    public void Exit()
    {

    }
}
