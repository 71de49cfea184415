/*
 * Start-game button on the title screen that also owns the menu music. On Start it plays an FMOD
 * BGM event, and StartGame plays a one-shot sound and loads SampleScene. Hovering swaps the child
 * text between two colours, and destroying the object stops and releases the music.
 */
using UnityEngine;
using UnityEngine.EventSystems; // 引入事件系統
using UnityEngine.UI; // 引入 UI 功能
using UnityEngine.SceneManagement;
using TMPro;
using FMOD.Studio;
using FMODUnity;

public class Startbu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Color normalColor = Color.black;      // 預設 黑色
    [SerializeField] private Color highlightColor = Color.white;     // 被選中 白色

    private TextMeshProUGUI _text;
    // --- FMOD BGM 增強宣告 ---
    private FMOD.Studio.EventInstance bgmInstance;
    public static Startbu Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        // Pixels of the button image with alpha below 0.5 ignore pointer hits, so hover and clicks
        // follow the drawn shape.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
        // A TextMeshProUGUI must exist on this object or a child, since its colour is set right
        // away.
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _text.color = normalColor;
    }

    void Start()
    {
        // 這裡直接傳入您在 FMOD Studio 裡面幫這首歌設定好的「事件完整路徑」
        PlayBGM("event:/BGMEvent");
    }

    /// <summary>
    /// 開始遊戲 (保留原功能，並加入 FMOD 打底音效)
    /// </summary>
    public void StartGame()
    {
        // 播放原本的 FMOD 一次性音效
        RuntimeManager.PlayOneShot("event:/UIstart0");
        // 調用原生切換邏輯
        SceneManager.LoadScene("SampleScene");
    }
    void Update()
    {
        
    }

    // 滑鼠移入 (Hover Enter)
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_text != null) _text.color = highlightColor;
    }

    // 滑鼠離開 (Hover Exit)
    public void OnPointerExit(PointerEventData eventData)
    {
        if (_text != null) _text.color = normalColor;
    }
    // 播放並切換 BGM
    public void PlayBGM(string fmodEventPath)
    {
        // 如果當前已經有正在播放的 BGM，先立即停止並釋放
        if (bgmInstance.isValid())
        {
            // The old instance is stopped at once and released before a new one is created, so
            // switching tracks does not layer two of them.
            bgmInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            bgmInstance.release();
        }

        // 建立新的 FMOD BGM 實例
        bgmInstance = RuntimeManager.CreateInstance(fmodEventPath);
        bgmInstance.start();
    }

    // 停止 BGM
    public void StopBGM()
    {
        if (bgmInstance.isValid())
        {
            // ALLOWFADEOUT lets the event's fade play out, and release then lets FMOD free the
            // instance once it has stopped.
            bgmInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            bgmInstance.release();
        }
    }

    // 當主選單物件被銷毀時，自動清理 BGM 資源
    void OnDestroy()
    {
        StopBGM();
    }

    // 暫停與恢復
    public void PauseBGM()
    {
        if (bgmInstance.isValid())
        {
            // Pausing keeps the playback position, so ResumeBGM continues from the same spot.
            bgmInstance.setPaused(true);
        }
    }

    public void ResumeBGM()
    {
        if (bgmInstance.isValid())
        {
            bgmInstance.setPaused(false);
        }
    }
}
