using UnityEngine;

/// <summary>
/// Falling state after a jump: one held frame (jumpENDTicks). There is no left-facing clip, so
/// both sides use jumpENDFrames.
/// </summary>
public class JumpEND : IState
{
    private AnimeSANA _sana;

    public JumpEND(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = false;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = false;

        _sana.SetAnimation(_sana.jumpENDFrames, Datasana.Instance.jumpENDTicks);
    }

    public void Update() { }

    public void Exit()
    {
    }
}
