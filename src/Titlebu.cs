/*
 * Return-to-title button. Title plays a click, clears ESCSTOP.isPaused, Savepoint.Saveed and
 * Option.Guided, loads New Scene and restores normal time. Hovering recolours the child text.
 */
using UnityEngine;
using UnityEngine.EventSystems; // 引入事件系統
using UnityEngine.UI; // 引入 UI 功能
using UnityEngine.SceneManagement;
using TMPro;


public class Titlebu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Color normalColor = Color.black;      // 預設 黑色
    [SerializeField] private Color highlightColor = Color.white;     // 被選中 白色

    private TextMeshProUGUI _text;
    void Awake()
    {
        // Clicks and hover only register on pixels with an alpha of at least 0.5.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _text.color = normalColor;
    }
    void Start()
    {

    }
    public void Title()
    {
        FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");
        // 調用原生切換邏輯
        ESCSTOP.Instance.isPaused = false;
        Savepoint.Instance.Saveed = false;
        Option.Instance.Guided = false;
        // LoadScene finishes on the next frame, so the timeScale reset after it still takes effect
        // before the new scene runs.
        SceneManager.LoadScene("New Scene");
        Time.timeScale = 1;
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
 }
