using UnityEngine;

/// <summary>
/// Idle state (Animestand.Standanime): loops the stand frames and clears Twice, so the next
/// double jump starts its clip again. The summon ring fades out.
/// </summary>
public class Stand : IState
{
    private AnimeSANA _sana;

    public Stand(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana.Twice = false;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (Movesana.Instance.Fright)
        {
            _sana.SetAnimation(_sana.frames, Datasana.Instance.StnadTicks);
        }
        else
        {
            _sana.SetAnimation(_sana.framesL, Datasana.Instance.StnadTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
