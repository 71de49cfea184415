using UnityEngine;
using UnityEngine.UI; // 引入 UI 功能
using TMPro;
using UnityEngine.EventSystems; // 必須引入此命名空間才能使用 IPointerDownHandler

/// <summary>
/// A click-to-set master volume slider. It takes the click's range from its own rect; the inspector
/// minX and maxX are the handle's range.
/// </summary>
public class SoundClick : MonoBehaviour, IPointerDownHandler
{

    [Header("控制點設定 (Handle)")]
    public float minX = -1127f;
    public float maxX = 671f;


    [Header("填充條設定 (Fill Bar)")]
    public RectTransform fillBar;
    public float minWidth = 30f;
    public float maxWidth = 560f;

    public RectTransform handle;
    public TextMeshProUGUI valueText;

    // 內部計算用
    private float t;
    // --- 內部元件變數 ---
    private RectTransform backgroundRect;

    void Start()
    {
       

    }

    void Update()
    {
      
    }

    // ==========================================
    // ☆ 核心邏輯：實作 OnPointerDown 介面
    // ==========================================
    public void OnPointerDown(PointerEventData eventData)
    {
       
        // 使用 Unity 官方工具將世界座標轉為 UI 區塊內的本地座標
        // RectTransformUtility 是專業 UI 開發的必備工具
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundRect, eventData.position, eventData.pressEventCamera, out Vector2 localPoint))
        {
            // ==========================================
            // ☆ 通用座標抓取：直接讀取背景框的實際邊界
            // ==========================================
            // ☆ backgroundRect.rect 會自動抓取你剛剛已經調校好的實際寬度，
            // ☆ 無論你的背景框長度是多少，bgLeft 和 bgRight 都會自動無縫貼齊邊緣，
            // ☆ 完美避免滑鼠拖到範圍外時，Clamp 把數值卡在兩端而帶來的「滑動跳格」現象。
            float bgLeft = backgroundRect.rect.xMin;
            // These are local edges of this rect, so the click area and the value range always
            // match, whatever width is set in the layout.
            float bgRight = backgroundRect.rect.xMax;

            // 限制點擊點不超過這個精準的局部範圍
            float clampedX = Mathf.Clamp(localPoint.x, bgLeft, bgRight);

            // 計算 0.0 ~ 1.0 的音量比例值 (t)
            t = (clampedX - bgLeft) / (bgRight - bgLeft);
            

            // 直接套用 主音量總線
            if (Option.Instance.masterBus.isValid()) Option.Instance.masterBus.setVolume(t);

            // 填充條寬度動態變化 (最優 Lerp 寫法)
            float currentWidth = Mathf.Lerp(minWidth, maxWidth, t);
            // 填充條長度設定
            if (fillBar != null)

            {
                // Width follows minWidth and maxWidth, not the rect's width, so these must be
                // tuned to the bar art by hand.
                fillBar.sizeDelta = new Vector2(currentWidth, fillBar.sizeDelta.y);
            }
            // 拉霸移動位置設定
            if (handle != null)
            {
                // 2. 核心數學公式：利用「音量比例 t」進行範圍對應 (Lerp)
                //    (假設手柄左端座標為 小min數字 ，右端座標為 大max數字 )
                // The public minX and maxX; they must match the handle range used by SoundTEN,
                // which shares the master volume key.
                
                // localPosition is set here, not anchoredPosition, so the two only agree when the
                // handle's anchors sit at its pivot.
                float currentX = Mathf.Lerp(minX, maxX, t);

                // 3. 更新手柄位置 (保留原本的 Y 與男 Z 軸不變)
                handle.localPosition = new Vector3(currentX, handle.localPosition.y, handle.localPosition.z);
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
            // 存檔主音量
            PlayerPrefs.SetFloat("Volume_Master", t);
            // Saved on every click, unlike the drag sliders that save at the end of a drag.
            PlayerPrefs.Save(); // 記得確保有呼叫 Save 才能寫入硬碟
            
        }
    }
    void Awake()
    {
            backgroundRect = GetComponent<RectTransform>();
    }
}
