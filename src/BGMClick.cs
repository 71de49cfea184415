/*
 * Lets the player click anywhere on the BGM volume bar to set music volume. The click becomes a
 * ratio t from 0 to 1 across this object's own rect. That one t sets the FMOD BGM bus volume, the
 * fill bar width, the handle position and the percent label. It is then saved under "Volume_BGM",
 * the same key that BGMTEN reads in Start and writes when a drag ends. Awake must run before any
 * click so that backgroundRect is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class BGMClick : MonoBehaviour, IPointerDownHandler
{
    [Header("填充條設定 (Fill Bar)")]
    public RectTransform fillBar;

    public RectTransform handle;         // 拖拉物件
    [Header("控制點設定 (Handle)")]
    public float minX = -1127f;      // X 座標最小值
    public float maxX = 671f;       // X 座標最大值
    public float minWidth = 30f;         // 寬度最小值
    public float maxWidth = 560f;       // 寬度最大值
    public TextMeshProUGUI valueText;   // 參考你的文字元件

    private float t; // 當前比例值 (0~1)
    private RectTransform backgroundRect;

    void Start()
    {
    }

    void Update()
    {

    }

    // 1. 處理點擊事件 (拖拉的核心)
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 localPoint;
        // The screen point is converted into the bar's own local space; if the conversion fails,
        // nothing changes and nothing is saved.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundRect, eventData.position, eventData.pressEventCamera, out localPoint))
        {
            // 取得點擊點在背景條上的左右邊界
            float bgLeft = backgroundRect.rect.xMin;
            float bgRight = backgroundRect.rect.xMax;

            // Clamping keeps t within 0..1 even at the very edge. For example, on a bar from -200
            // to 200, a click at x = 0 gives t = 0.5.
            float clampedX = Mathf.Clamp(localPoint.x, bgLeft, bgRight);

            // 取得當前比例 t (0~1)
            t = (clampedX - bgLeft) / (bgRight - bgLeft);

            // 計算對應的 Width
            float currentWidth = Mathf.Lerp(minWidth, maxWidth, t);

            if (Option.Instance.bgmBus.isValid())
            {
                // The bus takes the raw ratio as its volume, so t = 0.5 means half volume; when
                // the bus is not valid, the visuals below still update.
                Option.Instance.bgmBus.setVolume(t);
            }
            // 更新 Fill Bar 寬度
            if (fillBar != null)
            {
                // With the default widths, t = 0.5 gives 30 + 0.5 × 530 = 295.
                fillBar.sizeDelta = new Vector2(currentWidth, fillBar.sizeDelta.y);
            }

            // 更新 Handle 位置
            if (handle != null)
            {
                // The handle spans minX..maxX, the range set in the inspector.
                float currentX = Mathf.Lerp(minX, maxX, t);
                // With the default range, t = 0.5 puts the handle at -1127 + 0.5 × 1798 = -228.
                handle.localPosition = new Vector3(currentX, handle.localPosition.y, handle.localPosition.z);
            }

            // 更新文字顯示
            if (valueText != null)
            {
                float percent = t * 100f;
                // Values below 100 keep one decimal, so t = 0.6 shows "60.0%"; 100 or more shows
                // "100%".
                if (percent >= 100f)
                {
                    valueText.text = "100%";
                }
                else
                {
                    valueText.text = percent.ToString("F1") + "%";
                }
            }

            // 存檔
            PlayerPrefs.SetFloat("Volume_BGM", t); // 建議用 PlayerPrefs 存 Slider value (0~1)
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        // 確保拿到的是背景板自身的 RectTransform
        backgroundRect = GetComponent<RectTransform>();
    }
}
