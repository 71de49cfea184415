/*
 * Plays a sprite flipbook hit effect each time the object is enabled. OnEnable resets the state,
 * gives the effect a random rotation, flip and tick table, and hands these to SetAnimation, which
 * Update then steps through. A coroutine turns the Renderer off half a second after enabling,
 * while Update separately hides the SpriteRenderer once it has stayed enabled for over three
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class ATKEffanime : MonoBehaviour
{
    public SpriteRenderer _spriteRenderer;
    public Sprite[] frames;
    /// <summary>
    /// Each entry is how many 1/48 s steps the matching frame stays on screen; with Ticks, frame 0
    /// lasts 7/48 ≈ 0.146 s and frame 1 lasts 1/48 ≈ 0.021 s.
    /// </summary>
    public int[] Ticks = { 7, 1, 6, 2, 3, 1 };
    public int[] Tickstwo = { 9, 1, 4, 2, 2, 1 };
    public int[] Ticksthree = { 8, 1, 5, 1, 3, 1 };
    public int defaultTick = 6;
    public bool _playOnce = true;
    private const float SEC_PER_FRAME = 1 / 48f;
    /// <summary>
    /// Start applies this as the colour's alpha with white RGB, so at 0 the sprite is drawn fully
    /// transparent.
    /// </summary>
    public float alpha = 0f; // 設定初始透明度

    private SpriteRenderer sr;
    
    private Sprite[] _currentActiveFrames;
    private float _timer;
    private int[] _currentTicks;
    private int _currentFrame;
    private float Destroytimer;
    
    Renderer meshRenderer;
    
    void Start()
    {
        // 獲取當前物件的 SpriteRenderer 元件
        sr = this.GetComponent<SpriteRenderer>();
        // 設定顏色的 alpha 值
        sr.color = new Color(1f, 1f, 1f, alpha);
        
    }

    void OnEnable()
    {
        Destroytimer = 0f;
        StopAllCoroutines();
        _currentFrame = 0;
        _timer = 0f;
        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<Renderer>();
        }
        if (_spriteRenderer == null)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }
        _playOnce = true;
        float randz = Random.Range(0, 360f);
        transform.rotation = Quaternion.Euler(0, 0, randz);
        Vector3 localscale = transform.localScale;
        // This multiplies the current y scale, so a flip from an earlier enable carries over and
        // is toggled rather than set to a fixed side.
        if (Random.value > 0.5f)
        {
            localscale.y *= -1;
            transform.localScale = localscale;
        }
        int[] ticks;
        // Integer Range excludes the upper bound, so chance is 0, 1 or 2, and each table is picked
        // with equal odds.
        int chance = UnityEngine.Random.Range(0, 3);
        if (chance == 0)
        {
            ticks = Ticks;
        }
        else if (chance == 1)
        {
            ticks = Tickstwo;
        }
        else
        {
            ticks = Ticksthree;
        }
        SetAnimation(frames, ticks);
        
        StartCoroutine(MainAttackRoutine());
    }
    
    void Update()
    {
        if (_spriteRenderer.enabled == true)
        {
            Destroytimer += Time.deltaTime;
        }
        else
        {
            Destroytimer = 0f;
        }

        if (Destroytimer > 3f)
        {
            _spriteRenderer.enabled = false;
            Destroytimer = 0f;
        }
        if (_currentActiveFrames == null || _currentActiveFrames.Length == 0) return;

        _timer += Time.deltaTime;
        // A frame past the end of the tick table falls back to defaultTick, e.g. 6/48 = 0.125 s,
        // while Tickstwo frame 2 lasts 4/48 ≈ 0.083 s.
        float frameDuration = (_currentTicks != null && _currentFrame < _currentTicks.Length) ? _currentTicks[_currentFrame] * SEC_PER_FRAME : defaultTick * SEC_PER_FRAME;

        if (_timer >= frameDuration)
        {
            // Subtracting keeps the overshoot, so a long frame delta carries into the next frame's
            // time, though at most one frame advances per Update.
            _timer -= frameDuration;
        
            // OnEnable sets this to true, so the clip holds on its last frame unless the flag is
            // cleared after enabling.
            if (_playOnce)
            {
                
                int nextFrame = _currentFrame + 1;
                if (nextFrame < _currentActiveFrames.Length)
                {
                    _currentFrame = nextFrame;
                }
                else
                {
                    // 停留在最後一張
                    _currentFrame = _currentActiveFrames.Length - 1;
                }
            }
            else
            {
                _currentFrame = (_currentFrame + 1) % _currentActiveFrames.Length;
            }
            _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];
        }
    }

    public void SetAnimation(Sprite[] newFrames, int[] ticks)
    {
        if (_currentActiveFrames != newFrames)
        {
            _currentActiveFrames = newFrames;
        }
        _currentTicks = ticks;
        _currentFrame = 0;
        _timer = 0f;

        if (_currentActiveFrames != null && _currentActiveFrames.Length > 0)
        {
            _spriteRenderer.sprite = _currentActiveFrames[0];
        }
    }

    private IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        meshRenderer.enabled = false;
        
        
    }
}
