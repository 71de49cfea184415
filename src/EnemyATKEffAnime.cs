/*
 * Plays a short sprite animation each time the object is enabled, with a random z rotation, a
 * possible vertical flip and one of three tick tables. Update steps frames by each frame's tick
 * count at 1/48 s per tick, holds the last frame while _playOnce is true, and hides the renderer
 * after more than 3 seconds visible. SetAnimation swaps frames and ticks and restarts from the
 * first frame.
 */
using UnityEngine;

public class EnemyATKEffAnime : MonoBehaviour
{
    [Header("ÕÌÙÀ Æ¾/¤Ì¤Ë¹«")] public SpriteRenderer _spriteRenderer;
    [Header("Ãñ¸í Ä¿öÖà«")] public Sprite[] frames;
    // Öà«¡Ë↑ 0.042sec
    // Óþ´×↑ 0.021sec
    // Ùþ¤× ÏÜôÞ¿¡ Óþ´×→ í¢Õå¿Ïâ¦Äý.
    private const float SEC_PER_FRAME = 0.020833334f;

    private Sprite[] _currentActiveFrames;
    private float _timer;

    /// <summary>
    /// Each array gives how many 1/48 s ticks each of seven frames stays; they sum to 17, 16 and 15
    /// ticks, about 0.35, 0.33 and 0.31 s in all.
    /// </summary>
    int[] Ticks = new int[] { 5, 1, 2, 2, 3, 2, 2 };
    int[] Tickstwo = new int[] { 4, 2, 3, 2, 2, 1, 2 };
    int[] Ticksthree = new int[] { 5, 1, 2, 3, 2, 1, 1 };
    /// <summary>
    /// Ticks for any frame past the end of the chosen array: 6 ticks is 0.125 s.
    /// </summary>
    public int defaultTick = 6;

    private int[] _currentTicks;
    public bool _playOnce = true;
    private int _currentFrame;
    float Destroytimer = 0;


    // ã³ñçÄ¡Û¿ ¿¡²Ì§§¡» «õðÈÏ¥
    private void OnEnable()
    {
        Destroytimer = 0;

        StopAllCoroutines();

        _currentFrame = 0;
        _timer = 0f;

        // The renderer is looked up only when none was assigned in the inspector.
        if (_spriteRenderer == null)
            _spriteRenderer = GetComponent<SpriteRenderer>();

        //ÃðøÖò×Ä subframesã¼¿¡ ÏûùØÑ¨
        _playOnce = true;
        //ÃðøÖò×Ä subframesã¼¿¡ ÏûùØÑ¨ §Úµð

        //æÎʵłăöȅ
        float randomAngle = UnityEngine.Random.Range(0f, 360f);
        transform.rotation = Quaternion.Euler(0, 0, randomAngle);
        Vector3 currentScale = transform.localScale;

        // Half the time the y scale is negated; the flip acts on the current scale, so a later
        // enable can flip it back.
        if (Random.value > 0.5f)
        {
            currentScale.y *= -1f;
            transform.localScale = currentScale;
        }
        //æÎʵłăÜĂ힃



        //¿¡¸ÉÈƷãöȅ
        int randomThree = UnityEngine.Random.Range(0, 3);
        int[] _randomTicks;

        // Integer Random.Range(0, 3) excludes 3, giving 0, 1 or 2 with equal odds.
        if (randomThree == 0)
        {
            _randomTicks = Ticks;
        }
        else if (randomThree == 1)
        {
            _randomTicks = Tickstwo;
                        
        }
        else 
        {
            _randomTicks = Ticksthree;
        }
        SetAnimation(frames, _randomTicks);
        //¿¡¸ÉÈƷãÜĂ힃
    }

    private void Update()
    {
        // Counts only while the renderer is visible; after more than 3 s it hides the renderer and
        // resets, while the object itself stays active.
        if (_spriteRenderer.enabled == true)
        {
            Destroytimer += Time.deltaTime;
        }
        else
        {
            Destroytimer = 0;
        }

        if (Destroytimer > 3f)
        {
            _spriteRenderer.enabled = false;
            Destroytimer = 0;
        }

        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0)
            return;

        _timer += Time.deltaTime;

        // tickÓþ´× →¾ÉÁ½cons¹Ä ¿¯½Ä¸ú­§ ïÏâ¶ô ¿Ì »Ð¾Æ¹Ð¾Ï 
        // í¢ ¾¢×âÏçÈøÏ¥ ÕÌÙÀ¿¡ tick¿¡¸ÉÉóÙàº¾¡ èÏ·ÕÙàïÏâ¶ô newÜÔÄýãý °ÇÕ´ñáÑÇüÉ¡В
        float tickTime = (_currentTicks != null && _currentFrame < _currentTicks.Length)
                             ? _currentTicks[_currentFrame] * SEC_PER_FRAME
                             : defaultTick * SEC_PER_FRAME;

        // Example: frame 0 with Ticks needs 5 * 1/48, about 0.104 s, before advancing.
        if (_timer >= tickTime)
        {
            // Subtracting keeps the overshoot for the next frame's timing; at most one frame
            // advances per Update.
            _timer -= tickTime;

            if (_playOnce == true)
            {
                int nextFrame = _currentFrame + 1;
                if (nextFrame < _currentActiveFrames.Length)
                {
                    _currentFrame = nextFrame;
                }
                else
                {
                    // Holds on the last frame instead of wrapping.
                    _currentFrame = _currentActiveFrames.Length - 1;
                }
            }
            else
            {
                _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length; // ùÅÏÞÕÌÙÀ
            }

            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }


    /// <summary>
    /// Restarts at frame 0 and shows its sprite at once; with null or empty frames the sprite is
    /// left as is and Update skips frame stepping.
    /// </summary>
    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        if (_currentActiveFrames != newFrames)
        {
            _currentActiveFrames = newFrames;

        }

        _currentTicks = ticks; // ËÉÉçþã °ÇÕ´ñáÑÇü´ñ¼

        _currentFrame = 0;
        _timer = 0f;

        if (_currentActiveFrames != null && _currentActiveFrames.Length > 0)
        {
            _spriteRenderer.sprite = _currentActiveFrames[0];
        }
    }
}
