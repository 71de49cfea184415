/*
 * Runs a self-contained sprite animator for the player. Public methods pick a clip and tick array
 * for standing, walking, jumping, double jumping, climbing, the Swup clips and attacks, using the
 * right-facing or L set by Movesana.Instance.Fright, and Update steps frames at 24 ticks per
 * second. A PlayerState field gates the clip methods: while it is Attacking, Standanime,
 * Moveanime, Jumpanime and JumpTwiceanime do nothing. ATKstart enters that state. It is left
 * through a scheduled ResetToIdle, the last frame of the play-once attack clip, or a 1.5 s
 * timeout. Update also polls Attacksana.Instance and can switch to a Swup clip by itself.
 */
using JetBrains.Annotations;
using System.Collections;
using UnityEngine;

public class Animestand : MonoBehaviour
{
    public Sprite[] frames;

    public Sprite[] framesL;

    public Sprite[] walkFrames;

    public Sprite[] walkFramesL;

    public Sprite[] jumpFrames;

    public Sprite[] jumpFramesL;

    public Sprite[] ATK;

    public Sprite[] ATKL;

    public Sprite[] ATKtwo;

    public Sprite[] ATKtwoL;

    public Sprite[] ATKThr;

    public Sprite[] ATKThrL;

    public Sprite[] ATKsix;

    public Sprite[] ATKsixL;

    public Sprite[] jumpTwiceFrames;

    public Sprite[] jumpTwiceFramesL;

    public Sprite[] climbFrames;

    public Sprite[] climbFramesL;

    public Sprite[] Swup;

    public Sprite[] SwupL;

    public Sprite[] Swuptwo;

    public Sprite[] SwuptwoL;

    private const float SEC_PER_FRAME = 1f / 24f;

    private bool _isReversing;

    private bool _playOnce;

    /// <summary>
    /// Set once a double-jump clip starts, so JumpTwiceanime and Swupone do not replace it; only
    /// Standanime and Moveanime clear it.
    /// </summary>
    private bool Twice;

    /// <summary>
    /// Never assigned here, so every stand frame falls back to defaultTick: 6 ticks, or 0.25 s
    /// each.
    /// </summary>
    private int[] StnadTicks;
    /// <summary>
    /// A six-frame walk cycle totalling 20 ticks, about 0.83 s per loop.
    /// </summary>
    private int[] walkFrameTicks = new int[] { 4, 3, 3, 4, 3, 3 };
    /// <summary>
    /// The first two frames last 2/24 s each. 99999 ticks holds the third frame for over an hour,
    /// so the loop in effect stops there. Any frames after the third use defaultTick.
    /// </summary>
    private int[] jumpTicks = new int[] { 2, 2, 99999 };
    /// <summary>
    /// Four quick frames (1+2+2+1 = 6 ticks, 0.25 s), then the fifth is held in the same way as the
    /// last jump frame.
    /// </summary>
    private int[] jumpTwiceTicks = new int[] { 1, 2, 2, 1, 99999 };

    /// <summary>
    /// Also never assigned here, so climb frames step at defaultTick.
    /// </summary>
    private int[] climbTicks;

    private int tick;
    private Sprite[] _currentActiveFrames;   
    private SpriteRenderer _spriteRenderer;
    private float _timer;
    private int[] _currentTicks;
    private int _currentFrame;
    public enum PlayerState { Idle, Attacking, Moving }
    public PlayerState currentState = PlayerState.Idle;
    public int defaultTick = 6;
    /// <summary>
    /// Seconds spent in Attacking; reset by ATKstart and by the timeout in Update.
    /// </summary>
    private float _attackModeTimer = 0f;
    private bool _isLooping = true;
    /// <summary>
    /// Only the first Swup frame uses this value: 24 ticks is one second, and later frames use
    /// defaultTick.
    /// </summary>
    private int[] SwupTicks = new int[] { 24 };

    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();       
    }

    void Update()
    {
        // The attack pose times out 1.5 s after ATKstart (which clears the timer), even if
        // ResetToIdle has not fired yet.
        if (currentState == PlayerState.Attacking)
        {
            _attackModeTimer += Time.deltaTime;

            StartCoroutine(MainAttackRoutine());
            // 如果攻擊姿態超過若干秒（例如 1.5 秒），切換為移動狀態
            if (_attackModeTimer > 1.5f)
            {
                // No gate checks Moving, so this just lifts the attack lock. Clearing _playOnce
                // lets the held attack clip loop again.
                currentState = PlayerState.Moving;
                _attackModeTimer = 0f; // 重置計時器
                _playOnce = false;
            }
        }

        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;

        // --- 動態計算當前間隔 ---
        float baseInterval = (_currentTicks != null && _currentFrame < _currentTicks.Length)
                             ? _currentTicks[_currentFrame]
                             : defaultTick;
        float effectiveInterval = baseInterval * SEC_PER_FRAME;

        // Polled every frame before the frame step, and not gated by the attack state. While
        // STimer is at most 1 a Swup clip is forced; with UP set and STimer at most 0.333 the
        // second clip wins. Calling again each frame does not restart the clip, because
        // SetAnimation ignores the array already playing.
        if (Attacksana.Instance.Swupuse && Attacksana.Instance.STimer <= 1f)
        {
            if (Attacksana.Instance.UP && Attacksana.Instance.STimer <= 0.333f)
            {
                SwupTWo();
            }
            else
            {
                Swupone();
            }
        }

        if (_timer >= effectiveInterval)
        {
            _timer -= effectiveInterval;

            if (!_isLooping) return;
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

                    // Reaching the held last frame of a play-once attack clip ends Attacking at
                    // once, which can come before the scheduled ResetToIdle.
                    if (currentState == PlayerState.Attacking)
                    {
                        StartCoroutine(MainAttackRoutine());
                        currentState = PlayerState.Idle;
                    }
                }
            }
            else if (_isReversing)
            {
                // 往回播放 (常用於跳躍或撤退)
                _currentFrame--;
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

    // --- 核心切換方法 ---
    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        // This reference check is what lets the clip methods be called every frame without
        // restarting the clip; it also means new ticks for the same array are ignored.
        if (_currentActiveFrames == newFrames) return;

        _currentActiveFrames = newFrames;
        _currentTicks = ticks;
        _currentFrame = 0;
        _timer = 0f;


        if (newFrames != null && newFrames.Length > 0)
            _spriteRenderer.sprite = newFrames[0];

    }
    /// <summary>
    /// Shows one chosen frame at once. It skips SetAnimation's same-clip check, so it always
    /// restarts the timer. The playback flags are left as they are, so stepping carries on from
    /// that frame.
    /// </summary>
    public void SetSingleFrame(Sprite[] newFrames, int index, int ticks)
    {
        if (newFrames == null || newFrames.Length == 0) return;

        // 確保索引不超出該陣列長度
        int safeIndex = Mathf.Clamp(index, 0, newFrames.Length - 1);

        _currentActiveFrames = newFrames;
        _currentTicks = new int[] {ticks}; // 播放該幀時的耗時
        _currentFrame = safeIndex;
        _timer = 0f;

        _spriteRenderer.sprite = newFrames[safeIndex];
    }
    public void Standanime()
    {
        // The attack clip keeps priority; a stand request made while Attacking is dropped, not
        // queued.
        if (currentState == PlayerState.Attacking)
        {
            return;
        }
        SummonSwordEffe.Instance.disp = true;
        Twice = false;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;

        // Fright true selects the right-facing set and false the L set; the same split recurs in
        // every clip method.
        if (Movesana.Instance.Fright)
        {
            SetAnimation(frames, StnadTicks);
        }
        else
        {
            SetAnimation(framesL, StnadTicks);
        }
    }

    public void Moveanime()
    {
        if (currentState == PlayerState.Attacking)
        {
            return;
        }
        SummonSwordEffe.Instance.disp = false;
        Twice = false;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;

        if (Movesana.Instance.Fright)
        {
            SetAnimation(walkFrames, walkFrameTicks);
        }
        else
        {
            SetAnimation(walkFramesL, walkFrameTicks);
        }
    }

    public void Jumpanime()
    {
        if (currentState == PlayerState.Attacking)
        {
            return;
        }
        SummonSwordEffe.Instance.disp = false;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;

        if (Movesana.Instance.Fright)
        {
            SetAnimation(jumpFrames, jumpTicks);
        }
        else
        {
            SetAnimation(jumpFramesL, jumpTicks);
        }       
    }
    public void JumpTwiceanime()
    {
        if (currentState == PlayerState.Attacking)
        {
            return;
        }
        SummonSwordEffe.Instance.disp = false;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;
        

        // Only the first call after Twice was cleared sets a clip, so later calls cannot switch it
        // to the other facing mid-jump.
        if (!Twice)
        {
            if (Movesana.Instance.Fright)
            {
                SetAnimation(jumpTwiceFrames, jumpTwiceTicks);
                Twice = true;
            }
            else
            {
                SetAnimation(jumpTwiceFramesL, jumpTwiceTicks);
                Twice = true;
            }
        }       
    }
    public void Swupone()
    {
        SummonSwordEffe.Instance.disp = true;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;
        // Skipped during a double jump, though the playback flags above are still reset.
        if (!Twice)
        {
            if (Movesana.Instance.Fright)
            {
                SetAnimation(Swup, SwupTicks);
            }
            else
            {
                SetAnimation(SwupL, SwupTicks);
            }
        }
        

    }
    /// <summary>
    /// Unlike Swupone, this ignores Twice and can replace a double-jump clip.
    /// </summary>
    public void SwupTWo()
    {
        SummonSwordEffe.Instance.disp = true;

        _isLooping = true;
        _isReversing = false;
        _playOnce = false;
        if (Movesana.Instance.Fright)
        {
            SetAnimation(Swuptwo, SwupTicks);
        }
        else
        {
            SetAnimation(SwuptwoL, SwupTicks);
        }       
    }
    /// <summary>
    /// Not gated by currentState, so a new attack can start while one is still running.
    /// </summary>
    public void ATKstart()
    {
        SummonSwordEffe.Instance.disp = true;
        currentState = PlayerState.Attacking;
        _attackModeTimer = 0f;

        _isLooping = true;
        _isReversing = false;
        _playOnce = true;
        
        // The attack turns the player to the mouse side through Movesana.Instance.Fright before
        // the clip is picked.
        if (Mouseca.Instance.mouseright)
        {
            Movesana.Instance.Fright = true;
            // Attacksana.Instance.Count picks the combo step 0 to 3. Any other value keeps the
            // current clip but still enters Attacking.
            if (Attacksana.Instance.Count == 0)
            {
                SetAnimation(ATK, Animeframs.Instance.ATKTicks);
                // 0.41666666 s is 10/24 s, the 4 + 6 ticks of ATKTicks. The later steps wait 0.5
                // s, or 12 ticks.
                Invoke(nameof(ResetToIdle), 0.41666666f);
            }
            else if(Attacksana.Instance.Count == 1)
            {
                SetAnimation(ATKtwo, Animeframs.Instance.ETicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
            else if (Attacksana.Instance.Count == 2)
            {
                SetAnimation(ATKThr, Animeframs.Instance.ATKthrTicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
            else if (Attacksana.Instance.Count == 3)
            {
                SetAnimation(ATKsix, Animeframs.Instance.EeTicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
        }
        else
        {
            Movesana.Instance.Fright = false;
            if (Attacksana.Instance.Count == 0)
            {
                SetAnimation(ATKL, Animeframs.Instance.ATKTicks);
                Invoke(nameof(ResetToIdle), 0.41666666f);
            }
            else if (Attacksana.Instance.Count == 1)
            {
                SetAnimation(ATKtwoL, Animeframs.Instance.ETicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
            else if (Attacksana.Instance.Count == 2)
            {
                SetAnimation(ATKThrL, Animeframs.Instance.ATKthrTicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
            else if (Attacksana.Instance.Count == 3)
            {
                SetAnimation(ATKsixL, Animeframs.Instance.EeTicks);
                Invoke(nameof(ResetToIdle), 0.5f);
            }
        }
    }

    /// <summary>
    /// Not gated by currentState, so it can replace an attack clip.
    /// </summary>
    public void Climbanime()
    {
        SummonSwordEffe.Instance.disp = true;
        // SetAnimation runs first, then looping is switched off, so the climb pose freezes unless
        // Up or Down is held. Up wins if both are.
        if (Movesana.Instance.Fright)
        {
            SetAnimation(climbFrames, climbTicks);
            _isLooping = false;
            
            if (Movesana.Instance.Up)
            {
                _isLooping = true;
                _playOnce = false;
                _isReversing = false;
            }                  
            else if (Movesana.Instance.Down)
            {
                _isLooping = true;
                // Holding Down plays the climb frames backwards, wrapping from frame 0 to the
                // last.
                _isReversing = true;
                _playOnce = false;
            }
        }
        else
        {
            SetAnimation(climbFramesL, climbTicks);
            _isLooping = false;
            
            if (Movesana.Instance.Up)
            {
                _isLooping = true;
                _playOnce = false;
                _isReversing = false;
            }
            else if (Movesana.Instance.Down)
            {
                _isLooping = true;
                _isReversing = true;
                _playOnce = false;
            }
        }

    }

    IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.333f);
    }

    /// <summary>
    /// Target of the Invoke calls in ATKstart. It only clears the attack lock and leaves the clip
    /// unchanged.
    /// </summary>
    void ResetToIdle()
    {
        currentState = PlayerState.Idle;
    }
            
}
