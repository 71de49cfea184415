/*
 * Sets BGM volume by dragging a handle along X between minX and maxX. Each drag event turns the
 * clamped X into a ratio t. That ratio sets the FMOD BGM bus volume, the fill bar width and the
 * percent label. The value is written to "Volume_BGM" only when the drag ends. Start reads that
 * same key, which BGMClick also writes, and rebuilds the handle, bar and label from it. Awake must
 * cache handleRect before Start or any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class BGMTEN : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    [Header("控制點設定 (Handle)")]
    public float minX = -1127f;
    public float maxX = 671f;

    [Header("填充條設定 (Fill Bar)")]
    public RectTransform fillBar;
    public float minWidth = 30f;
    public float maxWidth = 560f;

    public TextMeshProUGUI valueText;

    private RectTransform handleRect;
    private float t; // 當前比例值 (0~1)

    private void Awake()
    {
        handleRect = GetComponent<RectTransform>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // 將滑鼠螢幕座標轉換為 Handle 在 Parent 內的局部座標
        Vector2 localPoint;
        // The pointer is mapped into the parent's space because the handle moves inside its
        // parent, and minX/maxX are positions in that space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            handleRect.parent as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out localPoint
        );

        // 限制 X 在 min/max 之間
        float newX = Mathf.Clamp(localPoint.x, minX, maxX);
        // With the defaults, x = -228 gives t = (-228 + 1127) / 1798 = 0.5, which maps to a width
        // of 295 and a label of "50.0%".
        handleRect.anchoredPosition = new Vector2(newX, handleRect.anchoredPosition.y);

        // 計算拖拉比例 t (0~1)
        t = (newX - minX) / (maxX - minX);

        // 計算並更新 Fill Bar 寬度
        float currentWidth = Mathf.Lerp(minWidth, maxWidth, t);
        if (Option.Instance.bgmBus.isValid())
        {
            Option.Instance.bgmBus.setVolume(t);
        }

        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(currentWidth, fillBar.sizeDelta.y);
        }

        // 更新數值字體顯示
        if (valueText != null)
        {
            float percent = t * 100f;
            if (percent >= 100f)
            {
                valueText.text = "100%";
            }
            else
            {
                valueText.text = percent.ToString("F1") + "%";
            }
        }
    }

    /// <summary>
    /// Restores the saved ratio, or 0.6 when none is saved. That puts the handle at -1127 + 0.6 ×
    /// 1798 = -48.2, sets the bar to 30 + 0.6 × 530 = 348 and shows "60.0%".
    /// </summary>
    private void Start()
    {

        // 讀取先前的設定值（比例 0~1）
        t = PlayerPrefs.GetFloat("Volume_BGM", 0.6f);

        // 依比例設定位置
        float posX = Mathf.Lerp(minX, maxX, t);
        handleRect.anchoredPosition =
            new Vector2(posX, handleRect.anchoredPosition.y);

        // 同步 Fill Bar 寬度
        float width = Mathf.Lerp(minWidth, maxWidth, t);
        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(width, fillBar.sizeDelta.y);
        }

        // 顯示數值
        if (valueText != null)
        {
            float percent = t * 100f;
            if (percent >= 100f)
            {
                valueText.text = "100%";
            }
            else
            {
                valueText.text = percent.ToString("F1") + "%";
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Saving here rather than in OnDrag writes to disk once per gesture instead of on every
        // pointer move.
        PlayerPrefs.SetFloat("Volume_BGM", t);
        PlayerPrefs.Save();
    }
}
