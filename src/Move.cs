using UnityEngine;

/// <summary>
/// Walk state (Animestand.Moveanime): loops the walk frames and clears Twice. The summon ring
/// shows while walking.
/// </summary>
public class Move : IState
{
    private AnimeSANA _sana;

    public Move(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = false;
        _sana.Twice = false;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.walkFrames, Datasana.Instance.walkFrameTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.walkFramesL, Datasana.Instance.walkFrameTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
