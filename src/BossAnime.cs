/*
 * Plays the boss's sprite animations, each frame held for its own number of 1/24 s ticks. Start
 * builds an AnimationStateMachine and gives it one state per clip, each built with this component.
 * Each Update lets the machine run first, and a state switches clip by calling SetAnimation with a
 * frame array and a tick array. Update then adds elapsed time and moves on one frame once the
 * current frame's hold time is used up.
 */
using JetBrains.Annotations;
using System.Reflection.Emit;
using UnityEngine;

public class BossAnime : MonoBehaviour
{
    [Header("基礎組件")]
    public SpriteRenderer _spriteRenderer;

    [Header("待機與走路動畫")]
    public Sprite[] frames;
    public Sprite[] walkFrames;
    public Sprite[] startatkFrames;
    public Sprite[] stopmoveFrames;


    [Header("攻擊動畫")]
    public Sprite[] ATK;
    public Sprite[] ATK23;
    public Sprite[] ATKbust;
    public Sprite[] rust0;

    public Sprite[] rust12;

    [Header("boss動畫偵數")]
    public int[] StnadTicks = new int[] { 999 };         // 待機靜止：停在最後
    public int[] StartATKTicks = new int[] { 6, 10 };    // 起手衝刺：第1幀卡較久
    public int[] MoveTicks = new int[] { 6, 6, 6 };      // 走路：三幀接續
    public int[] StartStopMoveTicks = new int[] { 8 };   // 停下：預備單幀
    public int[] ATKTicks01 = new int[] { 14 };          // 攻擊1：單幀劃破
    public int[] ATKTicks23 = new int[] { 8, 10 };       // 攻擊2：第2幀卡頓
    public int[] BustTicks = new int[] { 12 };           // 冰柱起手
    public int[] RustHoldTicks = new int[] { 36 };       // 冰柱蓄力：第1幀卡住超久
    public int[] RustTicks = new int[] { 6, 12 };        // 冰柱出手：第2幀卡住短暫

    /// <summary>
    /// Used for any frame index past the end of the active tick array. For example, frame 2 of a
    /// clip given { 8, 10 } holds for 6/24 = 0.25 s.
    /// </summary>
    public int defaultTick = 6;   // 若陣列缺漏時的後備速度
    public bool _isLooping = true; // 如果是走路動畫，設為 true（自動無限循環）

    public bool _playOnce; // ☆ 控制只觸發一次的開關

    // --- 內部管理變數 ---
    public AnimationStateMachine stateMachine;
    private Sprite[] _currentActiveFrames; // 目前狀態機指派下來的幀陣列
    private float _timer;
    private const float SEC_PER_FRAME = 1f / 24f;
    private int[] _currentTicks; // 儲存當前動畫的幀停留幀數陣列
    public int _currentFrame;

    // 單例
    public static BossAnime Instance { get; private set; }

    void Start()
    {
        if (_spriteRenderer == null)

        {
            _spriteRenderer = GetComponent<SpriteRenderer>();

        }


        // 2. 初始化狀態機與狀態
        stateMachine = new AnimationStateMachine();
        // 將各種「犯人」塞進狀態機裡排隊
        stateMachine.Initialize(new BossStand(this));
        stateMachine.Initialize(new BossMove(this));
        stateMachine.Initialize(new StartstopMove(this));
        stateMachine.Initialize(new StartATK(this));
        stateMachine.Initialize(new ATK01(this));
        stateMachine.Initialize(new ATK23(this));
        stateMachine.Initialize(new Bust(this));
        stateMachine.Initialize(new RustHold(this));
        stateMachine.Initialize(new Rust(this));
        // ☆ 鎖定幀率為 60
        Application.targetFrameRate = 60;

    }

    void Update()
    {
        // The pause check comes before the state machine runs, so while paused neither the clip
        // choice nor the frame timer moves.
        if (ESCSTOP.Instance.isPaused)

        {
            return; // ☆ 如果暫停中，這個動畫片立刻凍結！
        }
        // 1. 先讓狀態機根據現在的情勢，決定要指派哪一個動畫陣列給我
        stateMachine.Update();

        // 2. 執行真正的影格切換
        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;
        // ☆ 核心修正：如果有傳入暫停參數陣列，就抓當前幀的暫停幀數；否則抓全域預設值
        float actualSecPerFrame = (_currentTicks != null && _currentFrame < _currentTicks.Length)
            ? _currentTicks[_currentFrame] * SEC_PER_FRAME
            : defaultTick * SEC_PER_FRAME;

        // The subtraction keeps the overshoot, so a 0.25 s frame reached at 0.27 s starts the next
        // one with 0.02 s already elapsed. At most one frame advances per Update.
        if (_timer >= actualSecPerFrame)
        {
            _timer -= actualSecPerFrame;

            // 如果不是循環的動畫，就不再換幀
            if (!_isLooping)
            {
                // Here the elapsed period is consumed, but the frame index and the sprite stay as
                // they are.
                return;
            }
            {
                // ===== 只播一次開關邏輯 =====
                if (_playOnce)
                {
                    // 如果不是最後一幀，就前進
                    int nextFrame = _currentFrame + 1;
                    // With three frames the index goes 0, 1, 2 and then stays at 2, and the same
                    // last sprite is reassigned each period.
                    if (nextFrame < _currentActiveFrames.Length)
                    {
                        _currentFrame = nextFrame;
                    }
                    // 如果是最後一幀，就停在最後一幀
                    else
                    {
                        _currentFrame = (_currentActiveFrames.Length - 1);
                    }
                }
                else
                {
                    // 預設循環
                    _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;
                }
                _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
            }
        }
    }

    public void UpdateSpriteAnimation()
    {

    }
    /// <summary>
    /// Only the frame array reference is compared. A call with the same array but different ticks
    /// keeps the old ticks, while a different array holding identical sprites still restarts at
    /// frame 0.
    /// </summary>
    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        // 如果新的動畫片和目前正在跑的一樣，直接跳過，避免重置
        if (_currentActiveFrames == newFrames) return;

        _currentActiveFrames = newFrames;
        _currentTicks = ticks; // 記錄這場動畫的停留座標陣列
        _currentFrame = 0;
        _timer = 0f;

        // A null or empty array is still stored. Update then stops right after the state machine
        // runs, and the last sprite stays on screen.
        if (newFrames != null && newFrames.Length > 0)

        {
            _spriteRenderer.sprite = newFrames[0];
        }

    }
    void Awake()
    {
        Instance = this;
    }

}
