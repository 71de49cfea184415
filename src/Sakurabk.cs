/*
 * Plays the frames array as a sprite flipbook when SakurabkStart is called. It shows the renderer,
 * steps one sprite per defaultTick × 1/24 s, and hides the renderer again after the last frame.
 * Start hides the renderer until then. Update finds the SpriteRenderer lazily and does nothing
 * until SetAnimation supplies a non-empty array. The per-frame tick array is built and stored, but
 * Update times every frame with defaultTick alone.
 */
using System.Collections;
using UnityEngine;
using static Animestand;

public class Sakurabk : MonoBehaviour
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

        // Nothing advances until SetAnimation supplies a non-empty array.
        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;

        // With defaultTick 3, each frame lasts 3 × 1/24 = 0.125 s.
        float frameDuration = defaultTick * SEC_PER_FRAME;
        if (_timer >= frameDuration)
        {
            // Only one duration is subtracted, so leftover time carries over. A long frame still
            // advances only one sprite per Update.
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
                    // Once past the last frame, the index wraps to 0 and the renderer is hidden,
                    // which ends the one-shot play.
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
    /// Passing the array that is already playing does nothing. Any other array rewinds to frame 0,
    /// clears the timer and shows its first sprite at once.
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
    /// Fills Ticks with defaultTick for every frame and shows the renderer before starting
    /// playback.
    /// </summary>
    public void SakurabkStart()
    {
        if (meshRenderer == null) meshRenderer = gameObject.GetComponent<UnityEngine.Renderer>();
        Ticks = new int[frames.Length];

        for (int i = 0; i < Ticks.Length; i++)
        {
            Ticks[i] = defaultTick;
        }

        meshRenderer.enabled = true;
        // Clearing the playing array makes SetAnimation rewind to frame 0 on repeat calls too.
        _currentActiveFrames = null;
        SetAnimation(frames, Ticks);
    }

    /// <summary>
    /// Waits 0.333 s and does nothing else.
    /// </summary>
    private IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.333f);
    }

    /// <summary>
    /// Sets currentState back to Idle.
    /// </summary>
    private void ResetToIdle()
    {
        currentState = PlayerState.Idle;
    }
}
