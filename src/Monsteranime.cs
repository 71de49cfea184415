/*
 * Plays sprite-frame animation on a SpriteRenderer, where each frame lasts its tick count at 24
 * ticks per second. Callers pick a clip through SetAnimation, passing a frame array and a matching
 * tick array. Update then advances frames by accumulated time, either looping or, with _playOnce,
 * holding on the last frame.
 */
using UnityEngine;

public class Monsteranime : MonoBehaviour
{
   [Header("Anime")]
   public Sprite[] frames;
   public Sprite[] MoveATK;//移動攻擊
   public Sprite[] framesATK;//攻擊動畫
   public Sprite[] framesATKend;//攻擊結束動畫

   public int[] SLTicks = { 10, 14, 9, 15 };
   public int[] FASTicks = { 5, 4, 6, 3 };
   public int[] AtkTicks = { 6, 9 };
   public int[] AtkendTicks = { 99 };
   public int defaultTick = 6;   // 每格預設停留幀數
   const float SEC_PER_FRAME = 1f / 24f; //影片24

   SpriteRenderer _spriteRenderer;

   public bool _playOnce = false;   // 一次性播完

   Sprite[] _currentActiveFrames;   // 目前要播放的動畫陣列
   float _timer;                     // 累積時間
   int[] _currentTicks;   // 本動畫對應的幀數陣列
   int _currentFrame = 0;      // 目前第幾格
   void Start()
   {
      if (_spriteRenderer == null)
      {
         _spriteRenderer = GetComponent<SpriteRenderer>();
      }
   }
   void Update()
   {
      Anime();
   }
   
   void Anime()
   {
      if (_currentActiveFrames == null || _currentActiveFrames.Length == 0)
         return;
      _timer += Time.deltaTime;

        // 這一格要停幾幀
        int tick = (_currentTicks != null && _currentFrame < _currentTicks.Length)
                    ? _currentTicks[_currentFrame]
                    : defaultTick;

        // Example: a tick of 10 lasts 10/24 ≈ 0.417 s. A frame index past the end of the tick
        // array, or a null tick array, falls back to defaultTick.
        float segmentDuration = tick * SEC_PER_FRAME;



      if (_timer >= segmentDuration)
      {
         // Subtracting rather than zeroing keeps the leftover time so frames don't drift. Only one
         // frame advances per Update, even when the timer covers several.
         _timer -= segmentDuration;            // 扣掉這格時間
         _currentFrame++;


         if (_playOnce)
         {
            int next = _currentFrame;
            if (next < _currentActiveFrames.Length)
            {
               _currentFrame = next;           // 到下一個幀
            }
            else
            {
               _currentFrame = _currentActiveFrames.Length - 1; // 停在最後
            }
         }
         else
         {
            // 一般循環狀態 取模切換
            _currentFrame %= _currentActiveFrames.Length;                            //使用取模
         }

         // The sprite changes only after a frame step, so the first frame of a clip is shown by
         // SetAnimation.
         _spriteRenderer.sprite = _currentActiveFrames[_currentFrame];

      }

   }
   // 提供切換動畫的方法
   public void SetAnimation(Sprite[] newFrames, int[] ticks)
   {
        // 如果傳入的幀陣列與當前相同則什麼都不做
        if (_currentActiveFrames == newFrames)
            return;

        // 更新當前動畫幀陣列與幀數陣列
        _currentActiveFrames = newFrames;
        // A call passing the same frame array as the current one is ignored by the check above,
        // even when its tick array differs.
        _currentTicks = ticks;
        _currentFrame = 0;
        _timer = 0f;

        // 立即顯示新的動畫第一幀
        if (newFrames != null && newFrames.Length > 0)
        {
            _spriteRenderer.sprite = newFrames[0];
        }
   }
}
