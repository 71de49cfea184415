/*
 * Loops the frames array as a sprite flipbook for as long as the object exists, starting on its
 * own in Start. Start first hides the renderer, then SakuraLEAFStart shows it again and hands the
 * frames to SetAnimation. Each sprite lasts defaultTick × 1/24 s. A per-frame tick array is stored
 * but not used for timing. If no SpriteRenderer is found in Start, playback is never started.
 */
using UnityEngine;
using static Animestand;

public class Sakuraleaf : MonoBehaviour
{
    private UnityEngine.Renderer meshRenderer;
    public Sprite[] frames;
    public int defaultTick = 4;
    private int[] Ticks;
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
        if (_spriteRenderer == null)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            if (_spriteRenderer == null)
            {
                Debug.LogError(gameObject.name + " 上找不到 SpriteRenderer！");
                return;
            }
        }
        // Runs only after a SpriteRenderer was found, because SetAnimation writes to it.
        SakuraLEAFStart();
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

        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;

        // With defaultTick 4, each sprite shows for 4/24 ≈ 0.167 s.
        float frameDuration = defaultTick * SEC_PER_FRAME;
        if (_timer >= frameDuration)
        {
            // Leftover time is kept, and at most one sprite advances per Update.
            _timer -= frameDuration;

            // Wraps for a loop: with 5 frames, index 4 goes back to 0.
            _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;

            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }

    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        // Repeating the current array keeps the playback position.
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
    public void SakuraLEAFStart()
    {
        if (meshRenderer == null) meshRenderer = gameObject.GetComponent<UnityEngine.Renderer>();
        Ticks = new int[frames.Length];

        for (int i = 0; i < Ticks.Length; i++)
        {
            Ticks[i] = defaultTick;
        }

        // Undoes the hiding done at the top of Start, so the leaf is visible while it loops.
        meshRenderer.enabled = true;
        SetAnimation(frames, Ticks);
    }

    private System.Collections.IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.333f);
    }

    private void ResetToIdle()
    {
        currentState = PlayerState.Idle;
    }
}
