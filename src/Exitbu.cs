/*
 * Quit button: EXITGame plays the click sound and then calls Application.Quit, while pointer enter
 * and exit switch the label between normalColor and highlightColor.
 */
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Exitbu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    private TextMeshProUGUI _text;
    
    private void Awake()
    {
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _text.color = normalColor;
    }

    void Start()
    {
    }

    public void EXITGame()
    {
        RuntimeManager.PlayOneShot("event:/UIbutton");
        // Application.Quit does nothing in the Unity editor, and in a player the click sound
        // started just before can be cut off when the application closes.
        Application.Quit();
    }

    private void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_text != null) _text.color = highlightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_text != null) _text.color = normalColor;
    }
}
