/*
 * Visual state of the vsync-on option, which also keeps both option highlights in step with the
 * real setting. Every frame, Update reads QualitySettings.vSyncCount. A value of 1 sets OnVON,
 * highlights this option and clears VOFF's highlight. Any other value, including 2 or more, clears
 * OnVON and this highlight and highlights VOFF instead. The highlight therefore follows the
 * setting even when something else changed it, and VOFF.Instance must exist.
 */
using UnityEngine;
using UnityEngine.UI; // 引入 UI 功能
using TMPro;   
using UnityEngine.SceneManagement; // ☆ 這是切換場景必須的函式庫

public class VON : MonoBehaviour
{
    public bool OnVON;
    public int? _monitorfps = null;
    [Header("Settings")]
    [SerializeField] private Sprite jpSprite;        // 選中時要顯示的新圖片 (JP 圖)
    [SerializeField] private Color normalColor = Color.black;      // 預設 黑色
    [SerializeField] private Color highlightColor = Color.white;     // 被選中 白色

    private TextMeshProUGUI _text;
    private Image _targetImage;
    private Sprite _originalSprite;
    public static VON Instance { get; private set; }
    void Awake()
    {
        
        _targetImage = GetComponent<Image>();
        _targetImage.alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        // Saved so Disable can put the inspector sprite back.
        _originalSprite = _targetImage.sprite;
        _text.color = normalColor;
        // 1. 單例檢查：如果發現場景中已經有 Instance...
        if (Instance != null && Instance != this)
        {
            // ...那這個新出現的「克隆體」就自我毀滅
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so returning here stops a duplicate
            // from taking over Instance.
            return;
        }

        // 2. 正常初始化：由於 Awake() 只執行這一次，所以這裡只有原件會執行到
        Instance = this;

    }
    void Update()
    {
        if (QualitySettings.vSyncCount == 1)
            {
                OnVON = true ;
                // 切換 UI 背景 ---
                // 2. 開啟目標 (濃色) - 必須明確呼叫 Enable
                Enable();

                    VOFF.Instance.Disable();
                    return;
            
            }
            OnVON = false;
            Disable();
            VOFF.Instance.Enable();

    }

    // 切換到「選中」(JP) 狀態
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
