/*
 * Awake caches the child label, the Image's starting sprite and the label position, then registers
 * the first live component as Instance and destroys later copies. Enable and Disable swap the
 * sprite and label colour and are called by the two window-mode buttons. OnEnable resyncs both
 * indicators from Screen.fullScreenMode, and Update repositions the label every frame according to
 * the selected locale.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings; 
using UnityEngine.UI;

/// <summary>
/// Borderless (full-screen window) indicator. When selected it swaps to jpSprite and the highlight colour.
/// </summary>
public class Borderless : MonoBehaviour
{
    #region Data & Parameters
    
    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white; 
    [SerializeField] private Sprite jpSprite;
    /// <summary>
    /// Anchored y used for the label in any non-English locale; its x stays at the value cached in
    /// Awake.
    /// </summary>
    public float PosYposi = 6f;      
    public int _monitorfps;
    public static Borderless Instance { get; private set; }
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    private Vector2 _originalTextPos;
    
    #endregion

    #region Lifecycle
    
    private void Awake()
    {
        _targetImage = GetComponent<UnityEngine.UI.Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;
        if (_text != null)
        {
            _originalTextPos = _text.rectTransform.anchoredPosition;
        }
        
        // The caching above still runs on a duplicate before it is destroyed; only the first
        // registered component becomes Instance.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    private void Update()
    {
        UpdateTextPositionByLanguage();
    }
    
    #endregion

    #region API
    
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
        // _originalSprite is whatever the Image showed at Awake, so this undoes jpSprite even if
        // Enable never applied it.
        _targetImage.sprite = _originalSprite;
        if (_text != null)
        {
            _text.color = normalColor;
        }
    }
    
    #endregion

    #region Logic

    private void UpdateTextPositionByLanguage()
    {
        if (_text == null) return;

        var selectedLocale = LocalizationSettings.SelectedLocale;
        
        // Any code starting with "en", such as "en" or "en-US", keeps the original position; every
        // other locale moves the label to y = PosYposi, 6 by default.
        bool isEnglish = selectedLocale.Identifier.Code.StartsWith("en");

        if (isEnglish)
        {
            _text.rectTransform.anchoredPosition = _originalTextPos;
        }
        else
        {
            _text.rectTransform.anchoredPosition = new Vector2(_originalTextPos.x, PosYposi);
        }
    }
    
    /// <summary>
    /// On every enable, syncs both buttons to the screen mode. Only FullScreenWindow (the borderless
    /// mode BUBorderless sets) highlights this one; other modes highlight Windowed.
    /// </summary>
    private void OnEnable()
    {
        if (Screen.fullScreenMode == FullScreenMode.FullScreenWindow)
        {
            if (Windowed.Instance != null) Windowed.Instance.Disable();
            // Both branches go through Instance rather than this, so the registered indicator is
            // the one that gets updated.
            if (Instance != null)
            {
                Instance.Enable();
            }
        }
        else
        {
            if (Windowed.Instance != null) Windowed.Instance.Enable();
            if (Instance != null )
            {
                Instance.Disable();
            }
        }
    }
    
    #endregion
}
