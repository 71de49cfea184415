using UnityEngine;

/// <summary>
/// Combo swing (Animestand.ATKstart): faces the mouse side (or the locked target) and plays the
/// clip of Attacksana.Count once, holding its last frame. Count 3 is the knock-back finisher.
/// </summary>
public class ATK : IState
{
    private AnimeSANA _sana;

    public ATK(AnimeSANA sana) { _sana = sana; }

    public void Enter()
    {
        SummonSwordEffe.Instance.disp = true;
        _sana._isLooping = true;
        _sana._isReversing = false;
        _sana._playOnce = true;

        // Facing follows the aim, not the movement direction.
        Movesana.Instance.Fright = Mouseca.Instance.mouseright;
        bool right = Movesana.Instance.Fright;
        int count = Attacksana.Instance.Count;
        if (count == 0)
        {
            _sana.SetAnimation(right ? _sana.ATK : _sana.ATKL, Datasana.Instance.ATKTicks);
        }
        else if (count == 1)
        {
            _sana.SetAnimation(right ? _sana.ATKtwo : _sana.ATKtwoL, Datasana.Instance.ETicks);
        }
        else if (count == 2)
        {
            _sana.SetAnimation(right ? _sana.ATKthr : _sana.ATKThrL, Datasana.Instance.ThrTicks);
        }
        else if (count == 3)
        {
            _sana.SetAnimation(right ? _sana.ATKfour : _sana.ATKfourL, Datasana.Instance.EeTicks);
        }
    }

    public void Update() { }

    public void Exit()
    {
    }
}
