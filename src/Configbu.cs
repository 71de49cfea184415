/*
 * Button that opens the settings view. ConfigGame hides FkImage and ESCstop, shows the panel and
 * the three sound objects, and pauses BGM through Startbu. ESCbu performs the inverse of the same
 * six toggles and resumes BGM, so the fields on both components must point at the same objects.
 * Pointer enter and exit switch the label between the two colours.
 */
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Configbu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    private TextMeshProUGUI _text;
    
    
    public GameObject SettingsPanel;
    public GameObject FkImage;
    public GameObject SoundTEN;
    public GameObject BGMTEN;
    public GameObject SETEN;
    public GameObject ESCstop;
    
    private void Awake()
    {
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _text.color = normalColor;
    }

    void Start()
    {
    }

    public void ConfigGame()
    {
        RuntimeManager.PlayOneShot("event:/UIbutton");
        
        // Each reference is checked on its own, so an unassigned field is skipped without stopping
        // the remaining toggles.
        if (FkImage != null)
        {
            FkImage.SetActive(false);
        }
        
        if (ESCstop != null)
        {
            ESCstop.SetActive(false);
        }
        
        if (SettingsPanel != null)
        {
            SettingsPanel.SetActive(true);
        }
        
        if (SoundTEN != null)
        {
            SoundTEN.SetActive(true);
        }
        
        if (BGMTEN != null)
        {
            BGMTEN.SetActive(true);
        }
        
        if (SETEN != null)
        {
            SETEN.SetActive(true);
        }

        // With no Startbu instance in the scene, the panel still opens and the music is left as it
        // is.
        if (Startbu.Instance != null)
        {
            Startbu.Instance.PauseBGM();
        }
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
