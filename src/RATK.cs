using UnityEngine;

/// <summary>
/// Sword-throw pose of the R skill: faces the aim and plays the RATK frames once. There is no
/// left-facing clip.
/// </summary>
public class RATK : IState
{
    private AnimeSANA _sana;

    public RATK(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        Movesana.Instance.Fright = Mouseca.Instance.mouseright;
        _sana.SetAnimation(_sana.RATK, Datasana.Instance.ATKTicks);
    }

    public void Update() { }

    public void Exit()
    {
    }
}
