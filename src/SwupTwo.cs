/*
 * Movesana.ChooseState enters this state while the launch's STimer is at most 0.333 s with UP set.
 * Enter shows the summon ring and loops the slash clip for the current facing at SwupTicks; a
 * change of Fright makes ChooseState enter it again, which swaps the clip.
 */
using UnityEngine;

/// <summary>
/// Launch swing (Animestand.SwupTWo): the upward slash of the S + left-click attack.
/// </summary>
public class SwupTwo : IState
{
    private AnimeSANA _sana;

    public SwupTwo(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.Swuptwo, Datasana.Instance.SwupTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.SwuptwoL, Datasana.Instance.SwupTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
