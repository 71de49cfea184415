/*
 * Lights this button while Application.targetFrameRate equals _monitorfps and keeps its label
 * placed for the current language. Each frame, Update first moves the text by language. It then
 * lights the button when the rate matches and VON is off, and darkens it otherwise. Awake saves
 * the starting sprite and text position and keeps the first instance as Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization.Settings; // 引入本地化 Settings

public class Monitor : MonoBehaviour
{
    public int _monitorfps;
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    private Vector2 _originalTextPos; // 1. 記錄原始座標

    public float PosYposi = 6f;

    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    public static Monitor Instance { get; private set; }

    void Update()
    {
        UpdateTextPositionByLanguage();

        // VON being on overrides the frame-rate check and keeps the button dark.
        if (VON.Instance.OnVON)
        {
            MonitorDisable();
        }
        else
        {
            // Lit while the frame rate is _monitorfps, dark once another option sets a different one.
            if (Application.targetFrameRate == _monitorfps)
            {
                MonitorEnable();
            }
            else
            {
                MonitorDisable();
            }
        }
    }

    private void Awake()
    {
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;

        // 2. 初始化時存下原本的位置
        if (_text != null)
        {
            // Captured once here, so switching back to English returns the text to exactly this
            // position.
            _originalTextPos = _text.rectTransform.anchoredPosition;
        }

        // singleton 控制
        if (Instance != null && Instance != this)
        {
            // A duplicate destroys itself, so Instance stays on the first copy.
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void MonitorEnable()
    {
        if (jpSprite != null)
        {
            _targetImage.sprite = jpSprite;
        }

        if (_text != null)
        {
            _text.color = highlightColor;
        }
    }

    public void MonitorDisable()
    {
        _targetImage.sprite = _originalSprite;

        if (_text != null)
        {
            _text.color = normalColor;
        }
    }

    /// <summary>
    /// For example, an original position of (12, -4) stays (12, -4) under "en" or "en-US" but
    /// becomes (12, 6) under zh-TW with the default PosYposi.
    /// </summary>
    private void UpdateTextPositionByLanguage()
    {
        // 檢查是否抓到文字物件
        if (_text == null) return;

        // 取得目前的語言代碼
        var code = LocalizationSettings.SelectedLocale.Identifier.Code;

        // 如果是英文系列（例如 en），維持原始座標
        if (code.StartsWith("en"))
        {
            _text.rectTransform.anchoredPosition = _originalTextPos;
        }
        else
        {
            // 如果是其他語系（如 zh-TW 或 ja-JP），座標改為你設定的數字

            _text.rectTransform.anchoredPosition = new Vector2(_originalTextPos.x, PosYposi);
        }
    }
}
