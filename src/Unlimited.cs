/*
 * Drives the look of the unlimited frame-rate button and keeps its label placed for the current
 * language. Awake saves the starting sprite and text position and keeps the first instance as
 * Instance. Update repositions the text every frame. UnlimitedEnable and UnlimitedDisable switch
 * between jpSprite with highlightColor and the saved sprite with normalColor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization.Settings; // 引入本地化 Settings

public class Unlimited : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class changes this flag. FPS60bu reads it each frame and keeps the 60 Hz
    /// button dark while it is true.
    /// </summary>
    public bool OnUnlimited;
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    private Vector2 _originalTextPos; // 1. 記錄原始座標

    public float PosYposi = 6f;

    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    public static Unlimited Instance { get; private set; }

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
            _originalTextPos = _text.rectTransform.anchoredPosition;
        }

        // singleton 控制
        if (Instance != null && Instance != this)
        {
            // A duplicate destroys itself, so FPS60bu's call to Instance.UnlimitedDisable reaches
            // the first copy.
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    void Update()
    {
        UpdateTextPositionByLanguage();
    }

    public void UnlimitedEnable()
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

    public void UnlimitedDisable()
    {
        _targetImage.sprite = _originalSprite;

        if (_text != null)
        {
            _text.color = normalColor;
        }
    }

    private void UpdateTextPositionByLanguage()
    {
        // 檢查是否抓到文字物件
        if (_text == null) return;

        // 取得目前的語言代碼
        var code = LocalizationSettings.SelectedLocale.Identifier.Code;

        // 如果是英文系列（例如 en），維持原始座標
        if (code.StartsWith("en"))
        {
            // English codes keep the position saved in Awake. Other codes keep that X but use
            // PosYposi for Y, so (12, -4) becomes (12, 6) with the default.
            _text.rectTransform.anchoredPosition = _originalTextPos;
        }
        else
        {
            // 如果是其他語系（如 zh-TW 或 ja-JP），座標改為你設定的數字

            _text.rectTransform.anchoredPosition = new Vector2(_originalTextPos.x, PosYposi);
        }
    }
}
