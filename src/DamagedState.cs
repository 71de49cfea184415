using UnityEngine;

/// <summary>
/// Hurt pose while Damaged flashes the player or Thorns stuns it: the damaged frames once.
/// </summary>
public class DamagedState : IState
{
    private AnimeSANA _sana;

    public DamagedState(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.DamagedFrames, null);
        }
        else
        {
            _sana.SetAnimation(_sana.DamagedFramesL, null);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
