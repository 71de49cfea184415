/*
 * Drag handler for the sound-effect volume slider. While dragging, the pointer's x in the parent's
 * space is clamped to minX..maxX and the handle jumps there. Its share of that range becomes t,
 * which sets the SE bus volume, the fill width and the percent text. The value goes to PlayerPrefs
 * only when the drag ends, and Start rebuilds the handle, bar and text from the saved value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

// 請確保你的類別有宣告繼承介面
public class SETEN : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Header("填充條設定 (Fill Bar)")]
    public RectTransform fillBar;
    public TextMeshProUGUI valueText;

    [Header("控制點設定 (Handle)")]
    public float minX = -1127f;
    public float maxX = 671f;
    public float minWidth = 30f;
    public float maxWidth = 560f;

    // 內部計算用
    private float t;
    // 動態私有變數，自動抓取自己身上的 RectTransform
    private RectTransform handleRect;

    // 啟動時自動初始化組件
    private void Awake()
    {
        handleRect = GetComponent<RectTransform>();
    }

    // 拖曳中：更新手柄、填充條與音量
    public void OnDrag(PointerEventData eventData)
    {
        // 將滑鼠點擊轉換為在底座上的相對位置
        Vector2 localPoint;
        // The point is converted into the parent's space because anchoredPosition, set below, is
        // measured there.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(handleRect.parent as RectTransform, eventData.position, eventData.pressEventCamera, out localPoint);

        // 限制範圍 (你之前的 minX/maxX)
        float clampedX = Mathf.Clamp(localPoint.x, minX, maxX);

        // ☆ 優化1：使用 anchoredPosition 實現絕對移動 (跳轉到點擊位置)
        handleRect.anchoredPosition = new Vector2(clampedX, handleRect.anchoredPosition.y);

        // ☆ 優化2：計算 0.0 ~ 1.0 的音量比例值 (t)
        t = (clampedX - minX) / (maxX - minX);

        // ☆ 優化3：使用 Lerpp 來平滑計算填充條寬度 (符合最優寫法)
        float newWidth = Mathf.Lerp(minWidth, maxWidth, t);

        // 直接套用 SE 總線音量
        if (Option.Instance.seBus.isValid()) Option.Instance.seBus.setVolume(t);

        // Worked example with the default range: x = -228 gives t = 899 / 1798 = 0.5, a width of
        // Lerp(30, 560, 0.5) = 295 and the text 50.0%.
        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(newWidth, fillBar.sizeDelta.y);
        }
        // 更新數字文字
        if (valueText != null)
        {
            float realPercentage = t * 100f;
            // clampedX never exceeds maxX, so t tops out at exactly 1, which prints 100% without a
            // decimal.
            if (realPercentage >= 100)
            {
                valueText.text = "100%";
            }
            else
            {
                valueText.text = realPercentage.ToString("F1") + "%";
            }
        }
    }
    // 拖曳開始時
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    // 拖曳結束後：自動存檔
    public void OnEndDrag(PointerEventData eventData)
    {
        PlayerPrefs.SetFloat("Volume_SE", t);
        PlayerPrefs.Save(); // 核心指令：寫入硬碟
    }

    // 遊戲一開始，讀取存下來的音量並端出來
    void Start()
    {
        // 讀取音效音量
        t = PlayerPrefs.GetFloat("Volume_SE", 0.6f);
        // With the default 0.6 the handle lands at -1127 + 0.6 × 1798 = -48.2. Start does not call
        // setVolume, so the bus keeps whatever volume it already had.
        float newXPos = Mathf.Lerp(minX, maxX, t);
        handleRect.anchoredPosition = new Vector2(newXPos, handleRect.anchoredPosition.y);
        float newWidth = Mathf.Lerp(minWidth, maxWidth, t);
        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(newWidth, fillBar.sizeDelta.y);
        }
        if (valueText != null)
        {
            float realPercentage = t * 100f;
            if (realPercentage >= 100)
            {
                valueText.text = "100%";
            }
            else
            {
                valueText.text = realPercentage.ToString("F1") + "%";
            }
        }
    }
}
