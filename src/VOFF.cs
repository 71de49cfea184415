/*
 * Visual state of the vsync-off option. Enable shows the highlight sprite and text colour, and
 * Disable restores the sprite the Image had at Awake. VON, VONbu and VOFFbu switch it through
 * Instance in step with the VON highlight.
 */
using UnityEngine;
using UnityEngine.UI; // 引入 UI 功能
using TMPro;    

public class VOFF : MonoBehaviour
{
    public int? _monitorfps = null;
    [Header("Settings")]
    [SerializeField] private Sprite jpSprite;        // 選中時要顯示的新圖片 (JP 圖)
    [SerializeField] private Color normalColor = Color.black;      // 預設 黑色
    [SerializeField] private Color highlightColor = Color.white;     // 被選中 白色

    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    public static VOFF Instance { get; private set; }
    void Awake()
    {
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        // Captured in Awake, before this instance's Enable can run, so Disable returns to the
        // inspector sprite.
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;
        // 1. 單例檢查：如果發現場景中已經有 Instance...
        if (Instance != null && Instance != this)
        {
            // ...那這個新出現的「克隆體」就自我毀滅
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this return is what keeps a
            // duplicate from overwriting Instance.
            return;
        }

        // 2. 正常初始化：由於 Awake() 只執行這一次，所以這裡只有原件會執行到
        Instance = this;

    }
    void Update()
    {

    }

    // 切換到「選中」(JP) 狀態
    public void Enable()
    {
        // If no jpSprite is assigned, Enable only changes the text colour.
        if (jpSprite != null)
        {
            _targetImage.sprite = jpSprite;
        }
        if (_text != null)
        {
            _text.color = highlightColor;
        }
    }

    // 恢復到「未選中」狀態
    public void Disable()
    {
        _targetImage.sprite = _originalSprite;
        if (_text != null)
        {
            _text.color = normalColor;
        }
    }
}
