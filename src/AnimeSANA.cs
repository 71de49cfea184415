/*
 * Plays a sprite frame animation for this object, with clip choice handed to an
 * AnimationStateMachine whose states are each built with a reference back to this component. Each
 * Update first lets the state machine run, then advances the active clip by its per-frame tick
 * counts at 24 ticks per second. States switch clips through SetAnimation. The public flags
 * _isLooping, _playOnce and _isReversing decide how the frame index moves. Nothing runs while
 * ESCSTOP.Instance reports a pause.
 */
using UnityEngine;

public class AnimeSANA : MonoBehaviour
{
    [Header("基礎組件")]
    public SpriteRenderer _spriteRenderer;
    public AnimationStateMachine stateMachine;

    [Header("待機與走路動畫")]
    public Sprite[] frames;
    public Sprite[] framesL;
    public Sprite[] walkFrames;
    public Sprite[] walkFramesL;

    [Header("跳躍動畫")]
    public Sprite[] jumpFrames;
    public Sprite[] jumpENDFrames;
    public Sprite[] jumpFramesL;
    public Sprite[] jumpTwiceFrames;
    public Sprite[] jumpTwiceFramesL;

    [Header("攻擊動畫")]
    public Sprite[] ATK;
    public Sprite[] ATKL;
    public Sprite[] ATKtwo;
    public Sprite[] ATKtwoL;
    public Sprite[] ATKthr;
    public Sprite[] RATK;
    public Sprite[] ATKEND;
    public Sprite[] ATKThrL;
    public Sprite[] ATKfour;
    public Sprite[] ATKfourL;
    public Sprite[] FskillFrames;
    public Sprite[] FskillFramesL;

    [Header("爬牆與特殊動畫")]
    public Sprite[] climbFrames;
    public Sprite[] climbFramesL;
    public Sprite[] climbEND;
    public Sprite[] climbENDL;
    public Sprite[] Swup;
    public Sprite[] SwupL;
    public Sprite[] Swuptwo;
    public Sprite[] SwuptwoL;
    public Sprite[] DamagedFrames;
    public Sprite[] DamagedFramesL;
    public Sprite[] ShiftFrames;
    public Sprite[] ShiftFramesL;

    /// <summary>
    /// Converts ticks to seconds: a tick count of 6 lasts 6/24 = 0.25 s, about 15 rendered frames
    /// at the 60 fps target set in Start.
    /// </summary>
    private const float SEC_PER_FRAME = 1f / 24f;

    public bool _isReversing;
    public bool _playOnce;
    public bool Twice;

    private Sprite[] _currentActiveFrames;
    private float _timer;
    private int[] _currentTicks;
    private int _currentFrame;
    /// <summary>
    /// Tick count used for any frame whose index falls past the end of the active tick array, or
    /// when that array is null.
    /// </summary>
    public int defaultTick = 6;

    public bool _isLooping = true;

    void Start()
    {
        // 初始化狀態機
        stateMachine = new AnimationStateMachine();
        stateMachine.Initialize(new Stand(this));
        stateMachine.Initialize(new Move(this));
        stateMachine.Initialize(new JumpTwiceState(this));
        stateMachine.Initialize(new Swupone(this));
        stateMachine.Initialize(new SwupTwo(this));
        stateMachine.Initialize(new ClimbState(this));
        stateMachine.Initialize(new ClimbENDState(this));
        stateMachine.Initialize(new ATK(this));
        stateMachine.Initialize(new Fskill(this));
        stateMachine.Initialize(new DamagedState(this));
        stateMachine.Initialize(new Jump(this));
        stateMachine.Initialize(new JumpEND(this));
        stateMachine.Initialize(new Shift(this));

        if (_spriteRenderer == null) _spriteRenderer = GetComponent<SpriteRenderer>();
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (ESCSTOP.Instance.isPaused) return;

        // Runs before the frame step, so a clip chosen here through SetAnimation starts from frame
        // 0 with a fresh timer in this same Update.
        stateMachine.Update();

        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;

        // --- 動態計算當前間隔 ---
        float baseInterval = (_currentTicks != null && _currentFrame < _currentTicks.Length)
                             ? _currentTicks[_currentFrame]
                             : defaultTick;
        float effectiveInterval = baseInterval * SEC_PER_FRAME;

        if (_timer >= effectiveInterval)
        {
            // Subtracting instead of zeroing carries leftover time into the next frame, so timing
            // does not drift when frame rates are uneven.
            _timer -= effectiveInterval;

            // With looping off, the current sprite is held, but the interval is still consumed so
            // the timer does not build up.
            if(!_isLooping) return;
            // _playOnce is checked before _isReversing, so a play-once clip always runs forward
            // even if reversing is also set.
            if (_playOnce)
            {
                // 播放一次的邏輯
                int next = _currentFrame + 1;
                if (next < _currentActiveFrames.Length)
                {
                    _currentFrame = next;
                }
                else
                {
                    // 停在最後一幀
                    _currentFrame = _currentActiveFrames.Length - 1;
                }
            }
            else if (_isReversing)
            {
                // 往回播放 (常用於跳躍或撤退)
                _currentFrame--;
                // Reverse play wraps around: on a 4-frame clip the index goes 0, then 3.
                if (_currentFrame < 0)
                    _currentFrame = _currentActiveFrames.Length - 1;
            }
            else
            {
                // 循環播放邏輯
                _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;
            }
            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }

    public void UpdateSpriteAnimation() { }

    // --- 核心切換方法 ---
    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        // Compares array references, so asking for the clip already playing keeps its frame and
        // timer, and the new tick array is ignored.
        if (_currentActiveFrames == newFrames) return;

        _currentActiveFrames = newFrames;
        _currentTicks = ticks;
        _currentFrame = 0;
        _timer = 0f;

        // A null or empty clip leaves the old sprite visible and makes Update skip frame stepping.
        if (newFrames != null && newFrames.Length > 0)
            _spriteRenderer.sprite = newFrames[0];
    }
}
