using UnityEngine;

/// <summary>
/// Pulling up over the top of a wall: plays the climb-end frames once and holds the last one.
/// </summary>
public class ClimbENDState : IState
{
    private AnimeSANA _sana;

    public ClimbENDState(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.climbEND, Datasana.Instance.climbTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.climbENDL, Datasana.Instance.climbTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
