/*
 * Animates a busting sword from a sprite array and hurts the player it touches. Start sets its
 * attack to 30% of Onedata's BossATK and starts the frames with BustTicks. Update advances one
 * frame each time that frame's tick count at 24 per second has elapsed. While the player overlaps
 * its trigger, each physics step pushes the player sideways and may deal damage, and a retry event
 * destroys it.
 */
using UnityEngine;

public class Bossbust : MonoBehaviour
{
    /// <summary>
    /// Frame durations in 24 fps ticks: the first frame shows for 4/24 ≈ 0.17 s. Frames past the
    /// eighth use defaultTick, 6 ticks or 0.25 s.
    /// </summary>
    public int[] BustTicks = {  4 ,3 ,2 ,2 ,3 ,1 ,5 ,2};
    public int defaultTick = 6;
    [Header("基礎組件")]
    public SpriteRenderer _spriteRenderer;
    public AnimationStateMachine stateMachine;
    [Header("待機與走路動畫")]
    public Sprite[] frames;

    // --- 常數 ---
    private const float SEC_PER_FRAME = 1.0f / 24.0f;


    public bool _isLooping = true;
    public float MonsterATK;
    public float knockbackForce = 1.5f;
    public  bool _playOnce = false;
    
    // --- 內部變數 ---
    private Sprite[] _currentActiveFrames;
    private float _timer;
    private int[] _currentTicks;
    
    public int _currentFrame; // 目前播到第幾張 (Index)

    Transform playerposition;    

    void Start()
    {
        if (_spriteRenderer == null) 
            _spriteRenderer = GetComponent<SpriteRenderer>();
        MonsterATK = Onedata.Instance.BossATK * 0.3f;

        SetAnimation(frames, BustTicks);
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0)
            return;

        _timer += Time.deltaTime;

        float frameDuration = (_currentTicks != null && _currentFrame < _currentTicks.Length) 
                              ? _currentTicks[_currentFrame] : defaultTick;
        
        float maxDuration = frameDuration * SEC_PER_FRAME;

        if (_timer >= maxDuration)
        {
            // Subtracting instead of zeroing carries the leftover time into the next frame, so
            // frame timing does not drift.
            _timer -= maxDuration;
            
            // 如果不允許循環，就卡在這一幀 (或最後一幀)
            if (!_isLooping)
            {
                // The timer is still consumed here, so the frame holds without time piling up.
                return; 
            }
            if(_playOnce)
            {
                int nextFrame = _currentFrame + 1;
                if (nextFrame < _currentActiveFrames.Length)
                {
                    _currentFrame = nextFrame;
                }
                else
                {
                    _currentFrame = _currentActiveFrames.Length - 1; // 這確保索引不會超出範圍
                }
            }
            else
            {
                // Wraps around: with 8 frames, index 7 goes back to 0.
                _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;
            }
            
            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }

    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        // Passing the same array again does nothing, so repeated calls do not restart the
        // animation.
        if (_currentActiveFrames == newFrames) return;

        _currentActiveFrames = newFrames;
        _currentTicks = ticks;
        _currentFrame = 0;
        
        // 重置計時器，讓新動畫立刻開始
        _timer = 0f;

        // 立刻顯示第一幀圖片，不要等 Update 跑完一輪
        if (newFrames != null && newFrames.Length > 0)
        {
            _spriteRenderer.sprite = newFrames[0];
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
            playerposition = player.transform;
        if(collision.gameObject.CompareTag("Player"))
        {
            Rigidbody2D playerRb = collision.gameObject.GetComponent<Rigidbody2D>();
            // Missing, kinematic or static player bodies get neither knockback nor damage.
            if (playerRb == null || playerRb.bodyType != RigidbodyType2D.Dynamic) 
            return; 
            // Compares this object's x with the tagged Player. At or right of the player, the
            // player's x velocity becomes +knockbackForce; otherwise it becomes −knockbackForce.
            // Vertical velocity is kept.
            if(transform.position.x >= playerposition.transform.position.x)
            {
            // 玩家在怪物左邊 -> 推向左方
            playerRb.velocity = new Vector2(knockbackForce, playerRb.velocity.y);
            }
            else
            {
            // 玩家在怪物右邊 -> 推向右方
            playerRb.velocity = new Vector2(-knockbackForce, playerRb.velocity.y);
            }
            // Runs on every physics step while overlapping, so damage repeats each step unless
            // invincibility, zero HP, a shift or death blocks it.
            if(!Damaged.Instance.isInvincible && Datasana.Instance.HP >0 && !Movesana.Instance.shifted && !Movesana.Instance.Die)
            {
                // Random.Range(-5, 6) on ints gives −5 to 5. With BossATK 100, MonsterATK is 30,
                // so a hit does 25 to 35.
                Damaged.Instance.TakeDamage(MonsterATK + Random.Range(-5,6));
            }
        }
    }
    private void OnEnable()
    {
        Retrybu.OnGameRetry += DestroyMyself;
    }

    private void OnDisable()
    {
        // Unsubscribing on disable keeps the static event from calling into a destroyed sword.
        Retrybu.OnGameRetry -= DestroyMyself;
    }

    private void DestroyMyself()
    {
        Destroy(gameObject);
    }
}
