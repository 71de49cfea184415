/*
 * Swaps the first child TextMeshPro text between normalColor and highlightColor as the pointer
 * enters and leaves, through Unity event system callbacks.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class NextSKIP : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private TextMeshProUGUI _text;

    [SerializeField]
    private Color normalColor;

    [SerializeField]
    private Color highlightColor;

    void Start()
    {
        _text = GetComponentInChildren<TextMeshProUGUI>();
    }

    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Guards against events that arrive before Start has found a text, or when no child has
        // one.
        if (_text != null)
            _text.color = highlightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_text != null)
            _text.color = normalColor;
    }
}
