/*
 * Highlights this button whenever the selected locale matches targetLocaleCode. Awake saves the
 * starting sprite and sets the normal text colour. OnEnable subscribes to locale changes and
 * applies the current locale at once, so the button looks right as soon as it appears. A matching
 * locale gets jpSprite with highlightColor; any other locale gets the saved sprite with
 * normalColor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class JPTT : MonoBehaviour
{
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    [SerializeField] private string targetLocaleCode = "ja-JP";

    private void Awake()
    {
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;
    }

    void OnEnable()
    {
        LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
        CheckAndApplyStyle(LocalizationSettings.SelectedLocale);
    }

    void OnDisable()
    {
        // Unsubscribing keeps a disabled button from reacting to later locale changes.
        LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
    }

    void OnLocaleChanged(Locale locale)
    {
        CheckAndApplyStyle(locale);
    }

    void CheckAndApplyStyle(Locale locale)
    {
        // A null locale leaves the current look unchanged.
        if (locale == null) return;

        // This is a prefix match: with the default "ja-JP", the code "ja-JP" matches, but "ja" and
        // "en" do not.
        if (locale.Identifier.Code.StartsWith(targetLocaleCode))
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
        else
        {
            _targetImage.sprite = _originalSprite;

            if (_text != null)
            {
                _text.color = normalColor;
            }
        }
    }
}
