using UnityEngine;

/// <summary>
/// Dash pose while Movesana.shifted is set: the dash frames once, holding the last one.
/// </summary>
public class Shift : IState
{
    private AnimeSANA _sana;

    public Shift(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.ShiftFrames, null);
        }
        else
        {
            _sana.SetAnimation(_sana.ShiftFramesL, null);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
