/*
 * Drag handler for the master volume slider, built the same way as the SE slider. The dragged x,
 * clamped to minX..maxX in the parent's space, becomes a 0..1 value t that drives the master bus
 * volume, the fill width and the percent text. t is written to the Volume_Master key when the drag
 * ends; SoundClick writes the same key on each click. Start restores the visuals from that key.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

// 請確保你的類別有宣告繼承介面
public class SoundTEN : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //相對位置 X軸

    [Header("填充條設定 (Fill Bar)")]
    public RectTransform fillBar;
    [Header("控制點設定 (Handle)")]
    public float minX = -1127f;
    public float maxX = 671f;


    public float minWidth = 30f;
    public float maxWidth = 560f;
    public TextMeshProUGUI valueText;

    // 內部計算用
    private float t;
    // 動態私有變數，自動抓取自己身上的 RectTransform
    private RectTransform handleRect;

    // 5. 啟動時自動初始化組件
    private void Awake()
    {
        handleRect = GetComponent<RectTransform>();
    }

    // 拖曳中：更新手柄、填充條與音量
    public void OnDrag(PointerEventData eventData)
    {
        // 將滑鼠點擊轉換為在底座上的相對位置
        Vector2 localPoint;
        // The handle's parent rect is the reference space, so the result can go straight into
        // anchoredPosition.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(handleRect.parent as RectTransform, eventData.position, eventData.pressEventCamera, out localPoint);

        // 限制範圍 (你之前的 minX/maxX)
        float clampedX = Mathf.Clamp(localPoint.x, minX, maxX);

        //  優化1：使用 anchoredPosition 實現絕對移動 (跳轉到點擊位置)
        handleRect.anchoredPosition = new Vector2(clampedX, handleRect.anchoredPosition.y);
        

        //  優化2：計算 0.0 ~ 1.0 的音量比例值 (t)
        t = (clampedX - minX) / (maxX - minX);

        //  優化3：使用 Lerpp 來平滑計算填充條寬度 (符合最優寫法)
        float newWidth = Mathf.Lerp(minWidth, maxWidth, t);
        // 直接套用 主音量總線
        if (Option.Instance.masterBus.isValid()) Option.Instance.masterBus.setVolume(t);

        // At the left edge, x = -1127, t is 0, giving width 30 and the text 0.0%. At x = 671, t is
        // 1, giving width 560 and the text 100%.
        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(newWidth, fillBar.sizeDelta.y);
        }
        // 更新數字文字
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
    // 拖曳開始時
    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    // 拖曳結束後：自動存檔
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only the last value of the drag is stored; the values in between are applied to the bus
        // but never saved.
        PlayerPrefs.SetFloat("Volume_Master", t);
        PlayerPrefs.Save(); // 核心指令：寫入硬碟
    }

    // 7. 遊戲一開始，讀取剛才存下來的音量並端出來
    void Start()
    {
        // 讀取主音量
        t = PlayerPrefs.GetFloat("Volume_Master", 0.6f);

        //  自動將手柄瞬移到存檔時該在的位置
        float newXPos = Mathf.Lerp(minX, maxX, t);
        // Start moves the handle, bar and text to the saved value (0.6 if none is saved) but
        // leaves the bus volume untouched.
        handleRect.anchoredPosition = new Vector2(newXPos, handleRect.anchoredPosition.y);

        //  自動將 Fill 填充條的寬度調回 (與座標進度同步同步)
        float newWidth = Mathf.Lerp(minWidth, maxWidth, t);
        if (fillBar != null)
        {
            fillBar.sizeDelta = new Vector2(newWidth, fillBar.sizeDelta.y);
        }

        // 同步數字文字 (可選)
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
