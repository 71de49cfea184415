/*
 * Starts the rising-jump clip, picking right- or left-facing jump frames from Movesana's facing
 * and timing them with Datasana's jumpTicks.
 */
using UnityEngine;

/// <summary>
/// Rising jump state (Animestand.Jumpanime): the last jump frame holds for 999 ticks.
/// </summary>
public class Jump : IState
{
    private AnimeSANA _sana;

    public Jump(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        // Clears the sword effect's display flag, as JumpEND and JumpTwiceState also do.
        SummonSwordEffe.Instance.disp = false;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.jumpFrames, Datasana.Instance.jumpTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.jumpFramesL, Datasana.Instance.jumpTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
