/*
 * Marks the windowed display-mode button and keeps its label placed for the current language.
 * Awake saves the starting sprite and text position and keeps the first instance as Instance, and
 * Update repositions the text every frame. OnEnable reads Screen.fullScreenMode and lights either
 * this button or the Borderless one, darkening the other. In this way the pair shows the mode in
 * use each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization.Settings; // 引入本地化 Settings

public class Windowed : MonoBehaviour
{
    public int _monitorfps;
    public float PosYposi = 6f;

    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    private Vector2 _originalTextPos; // 1. 紀錄原始座標

    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    public static Windowed Instance { get; private set; }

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
            // A duplicate destroys itself, so Instance stays on the first copy.
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    void Update()
    {
        UpdateTextPositionByLanguage();
    }

    public void Enable()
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

    public void Disable()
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
            // English codes keep the saved position; any other code moves only Y, to PosYposi.
            _text.rectTransform.anchoredPosition = _originalTextPos;
        }
        else
        {
            // 如果是其他語系（如 zh-TW 或 ja-JP），座標改為你設定的數字
            _text.rectTransform.anchoredPosition = new Vector2(_originalTextPos.x, PosYposi);
        }
    }
    /// <summary>
    /// Runs after Awake, so Instance is already set. It works through Instance rather than this, so
    /// a copy that is about to be destroyed still updates the surviving button.
    /// </summary>
    private void OnEnable()
    {
        // 目前為視窗模式時
        if (Screen.fullScreenMode == FullScreenMode.Windowed)
        {

            if (Instance != null)
            {
                Instance.Enable();
            }
            // Both instances are null-checked, so a missing Borderless button leaves only that
            // side unchanged.
            if (Borderless.Instance != null)
            {
                Borderless.Instance.Disable();
            }
        }
        // 目前非視窗模式時
        else
        {
            // Any mode other than Windowed, including exclusive fullscreen and maximized window,
            // lights the Borderless button.
            if (Instance != null)
            {
                Instance.Disable();
            }
            if (Borderless.Instance != null)
            {
                Borderless.Instance.Enable();
            }
        }
    }

}
