using UnityEngine;

/// <summary>
/// Double-jump state (Animestand.JumpTwiceanime). Twice latches on the first entry, so entering
/// again during the same double jump keeps the clip running; Stand or Move clear it.
/// </summary>
public class JumpTwiceState : IState
{
    private AnimeSANA _sana;

    public JumpTwiceState(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = false;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (!_sana.Twice)
        {
            if (Movesana.Instance.Fright)
            {
                _sana.SetAnimation(_sana.jumpTwiceFrames, Datasana.Instance.jumpTwiceTicks);
            }
            else
            {
                _sana.SetAnimation(_sana.jumpTwiceFramesL, Datasana.Instance.jumpTwiceTicks);
            }
            _sana.Twice = true;
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
