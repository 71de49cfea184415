using UnityEngine;

/// <summary>
/// Blink landing of the F skill: plays the F-skill frames once and holds the last one.
/// </summary>
public class Fskill : IState
{
    private AnimeSANA _sana;

    public Fskill(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.FskillFrames, Datasana.Instance.FskillTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.FskillFramesL, Datasana.Instance.FskillTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
