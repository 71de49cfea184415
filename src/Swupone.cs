using UnityEngine;

/// <summary>
/// Launch hold pose (Animestand.Swupone): the first frame holds for 24 ticks (1 s). After a
/// double jump has set Twice, the current clip is kept.
/// </summary>
public class Swupone : IState
{
    private AnimeSANA _sana;

    public Swupone(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        if (!_sana.Twice)
        {
            if (Movesana.Instance.Fright)
            {
                _sana.SetAnimation(_sana.Swup, Datasana.Instance.SwupTicks);
            }
            else
            {
                _sana.SetAnimation(_sana.SwupL, Datasana.Instance.SwupTicks);
            }
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
