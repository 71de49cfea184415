/*
 * Shows whether the 60 Hz option is active by swapping its sprite and text colour. FPS60bu calls
 * Enable each frame while targetFrameRate equals its limit. It calls Disable otherwise, or
 * whenever Unlimited or VON is on. Awake saves the starting sprite for Disable and keeps only the
 * first instance as Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FPS60Hz : MonoBehaviour
{
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    public static FPS60Hz Instance { get; private set; }

    private void Awake()
    {
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;

        // singleton 控制
        if (Instance != null && Instance != this)
        {
            // A duplicate removes itself so that FPS60bu always reaches the first button through
            // Instance.
            Destroy(gameObject);
            return;
        }
        Instance = this;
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
        // Restores the sprite captured in Awake, so Disable undoes any earlier Enable.
        _targetImage.sprite = _originalSprite;

        if (_text != null)
        {
            _text.color = normalColor;
        }
    }
}
