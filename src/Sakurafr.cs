/*
 * Plays the frames array once as a flipbook each time SakuraFRStart is called. It shows the
 * renderer, advances one sprite every defaultTick × 1/24 s, then hides the renderer after the
 * final frame. Start keeps the renderer hidden until that call. Update looks up the SpriteRenderer
 * on demand and stays idle until SetAnimation has a non-empty array. A tick per frame is stored,
 * but the timing uses only defaultTick.
 */
using System.Collections;
using UnityEngine;
using static Animestand;

public class Sakurafr : MonoBehaviour
{
    private UnityEngine.Renderer meshRenderer;
    public Sprite[] frames;
    public int defaultTick = 3;
    private int[] Ticks;
    private bool _playOnce = true;
    private Sprite[] _currentActiveFrames;
    private SpriteRenderer _spriteRenderer;

    private float _timer;
    /// <summary>
    /// One twenty-fourth of a second.
    /// </summary>
    private const float SEC_PER_FRAME = 0.041666668f;
    private int[] _currentTicks;
    private int _currentFrame;

    public PlayerState currentState;

    void Start()
    {
        if (meshRenderer == null) meshRenderer = gameObject.GetComponent<UnityEngine.Renderer>();
        if (meshRenderer != null) meshRenderer.enabled = false;
    }

    private void Update()
    {
        if (_spriteRenderer == null)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            if (_spriteRenderer == null)
            {
                Debug.LogError(gameObject.name + " 上找不到 SpriteRenderer！");
                return;
            }
        }

        // Stays idle while there is no array or the array is empty.
        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;

        // Example: the default of 3 ticks gives 0.125 s per sprite.
        float frameDuration = defaultTick * SEC_PER_FRAME;
        if (_timer >= frameDuration)
        {
            // Subtracting keeps the overshoot for the next frame. At most one sprite is advanced
            // per Update.
            _timer -= frameDuration;

            if (_playOnce)
            {
                int nextFrame = _currentFrame + 1;

                if (nextFrame < _currentActiveFrames.Length)
                {
                    _currentFrame = nextFrame;
                }
                else
                {
                    // Stepping past the final sprite returns to index 0 and disables the renderer,
                    // ending the single play.
                    _currentFrame = 0;
                    meshRenderer.enabled = false;
                }
            }
            else
            {
                _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;
            }

            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }

    /// <summary>
    /// The same array reference returns early. A new one resets the index and timer and shows
    /// sprite 0 immediately.
    /// </summary>
    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        if (_currentActiveFrames == newFrames) return;

        _currentActiveFrames = newFrames;
        _currentTicks = ticks;
        _currentFrame = 0;
        _timer = 0;

        if (newFrames != null && newFrames.Length > 0)
        {
            _spriteRenderer.sprite = newFrames[0];
        }
    }
    /// <summary>
    /// Builds a tick array of defaultTick values, one per frame, and enables the renderer before
    /// playback.
    /// </summary>
    public void SakuraFRStart()
    {
        if (meshRenderer == null) meshRenderer = gameObject.GetComponent<UnityEngine.Renderer>();
        Ticks = new int[frames.Length];

        for (int i = 0; i < Ticks.Length; i++)
        {
            Ticks[i] = defaultTick;
        }

        meshRenderer.enabled = true;
        // The same frames array is passed every call; clearing it first makes every run start at
        // frame 0.
        _currentActiveFrames = null;
        SetAnimation(frames, Ticks);
    }

    /// <summary>
    /// Only waits 0.333 s.
    /// </summary>
    private IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.333f);
    }

    /// <summary>
    /// Returns currentState to Idle.
    /// </summary>
    private void ResetToIdle()
    {
        currentState = PlayerState.Idle;
    }
}
