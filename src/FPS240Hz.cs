/*
 * Shows whether the 240 Hz option is active by swapping its Image sprite and text colour. Awake
 * saves the starting sprite, sets the normal colour and keeps the first instance as Instance.
 * Enable shows jpSprite with highlightColor; Disable brings back the saved sprite with
 * normalColor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FPS240Hz : MonoBehaviour
{
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    [Header("Settings")]
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    [SerializeField] private Sprite jpSprite;

    public static FPS240Hz Instance { get; private set; }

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
            // A second copy destroys its own GameObject, so Instance stays on the first.
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void Enable()
    {
        // Without jpSprite assigned, Enable changes only the text colour.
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
}
