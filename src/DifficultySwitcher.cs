/*
 * Button that cycles Option.Instance.currentDiff through every Difficulty value, shows its name as
 * the label and pulses the image's alpha.
 */
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DifficultySwitcher : MonoBehaviour
{
    private TextMeshProUGUI _text;
    private Image myImage;
    public float speed = 0.5f; // 閃爍速度

    /// <summary>
    /// Runs after Awake, so _text is already cached when the label is first filled.
    /// </summary>
    void Start()
    {
        // 確保自己組件在
        myImage = GetComponent<Image>();
        // 更新初始文字
        UpdateBtnUI();
    }

    private void Update()
    {
        // With speed 0.5, alpha reaches 1.0 at 1 s (PingPong(0.5, 0.5) = 0.5) and drops back to
        // 0.5 at 2 s, giving one full pulse every 2 seconds.
        Color newColor = myImage.color;

        // Mathf.PingPong 會回傳 0 ~ 0.5 的來回數值
        // 再加上基準值，讓透明度只在 0.5 ~ 1.0 之間變動
        newColor.a = Mathf.PingPong(Time.time * speed, 0.5f) + 0.5f;

        myImage.color = newColor;
    }

    private void Awake()
    {
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
    }

    /// <summary>
    /// The count comes from the enum, and the modulo wraps the last value back to index 0; with
    /// three values, index 2 becomes (2+1)%3 = 0. This relies on the values being numbered 0 to
    /// count-1.
    /// </summary>
    public void ToggleDifficulty()
    {
        RuntimeManager.PlayOneShot("event:/UIchangediff");
        // 安全檢查
        if (Option.Instance == null)
        {
            Debug.Log("Option.Instance == null ");
            return;
        }

        // 取得數量
        int count = System.Enum.GetValues(typeof(Option.Difficulty)).Length;

        // 計算下一個索引
        int nextIndex = ((int)Option.Instance.currentDiff + 1) % count;

        // 轉回 Enum 並設定
        Option.Instance.currentDiff = (Option.Difficulty)nextIndex;

        // 更新按鈕文字 UI
        UpdateBtnUI();
    }

    private void UpdateBtnUI()
    {
        if (_text != null)
        {
            _text.text = Option.Instance.currentDiff.ToString();
        }
    }
}
