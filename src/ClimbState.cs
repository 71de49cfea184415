/// <summary>
/// Plays the climbing animation as a state: Enter loads the climb frames, and each Update reads
/// Movesana's vertical input to run forward on up, backward on down, or stop looping when neither
/// is held; Exit clears reversal.
/// </summary>
public class ClimbState:IState {
  private AnimeSANA _sana;
  public ClimbState(AnimeSANA sana){
    _sana = sana;
  }
  public void Enter(){
    _sana.SetAnimation(_sana.climbFrames, Datasana.Instance.climbTicks);
  }
  public void Update(){
    bool up = Movesana.Instance.Up;
    bool down = Movesana.Instance.Down;
    if(up){
      _sana._isLooping = true;
      _sana._playOnce = false;
      _sana._isReversing = false;
    }else if(down){
      _sana._isLooping = true;
      _sana._playOnce = false;
      _sana._isReversing = true;
    }else{
      _sana._isLooping = false;
    }
    _sana.UpdateSpriteAnimation();
  }
  public void Exit(){
    _sana._isReversing = false;
  }
}
