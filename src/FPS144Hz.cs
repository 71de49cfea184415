/*
 * Shows whether 144 fps is the active frame limit by swapping the button's sprite and label color.
 * Awake caches the Image, the child label and the startup sprite, then claims the static Instance;
 * FPS144bu calls Enable or Disable on it each frame.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FPS144Hz : MonoBehaviour
{
    public static FPS144Hz Instance { get; private set; }
    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite; // 紀錄啟動時抓到的初始按鈕模板圖

    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;

    [Header("Settings")]
    [SerializeField] private Sprite jpSprite; // 從 Inspector 掛入亮燈時的按鈕圖片

    void Awake()
    {
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();

        // Disable restores this sprite, so it must be read before Enable ever swaps in jpSprite.
        _originalSprite = _targetImage.sprite; // 只要一啟動就存下原始模板

        _text.color = normalColor;

        // A duplicate destroys itself and leaves Instance unchanged.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    public void Enable()
    {
        if (jpSprite != null)
        {
            _targetImage.sprite = jpSprite; // 直接替換上亮燈圖
        }

        if (_text != null)
        {
            _text.color = highlightColor;
        }
    }

    // 當停止 144Hz 模式時呼叫
    public void Disable()
    {
        _targetImage.sprite = _originalSprite; // 換回原始模板

        if (_text != null)
        {
            _text.color = normalColor;
        }
    }
}
