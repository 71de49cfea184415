/*
 * Closes the settings view and returns to the paused screen. The ConfigGame button, Escape and the
 * right mouse button each hide the panel and the three sound objects, show FkImage and ESCstop,
 * and resume BGM through Startbu. This is the inverse of Configbu.ConfigGame. Update polls input
 * every frame while this component is enabled.
 */
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ESCbu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    private TextMeshProUGUI _text;
    
    public GameObject SettingsPanel;
    public GameObject FkImage;
    public GameObject ESCstop;
    public GameObject SoundTEN;
    public GameObject BGMTEN;
    public GameObject SETEN;
    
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
        
        // The same six toggles and ResumeBGM are repeated in both Update branches, so any change
        // to what closing does must be made in all three places.
        if (SettingsPanel != null)
        {
            SettingsPanel.SetActive(false);
        }

        if (FkImage != null)
        {
            FkImage.SetActive(true);
        }

        if (ESCstop != null)
        {
            ESCstop.SetActive(true);
        }

        if (SoundTEN != null)
        {
            SoundTEN.SetActive(false);
        }

        if (BGMTEN != null)
        {
            BGMTEN.SetActive(false);
        }

        if (SETEN != null)
        {
            SETEN.SetActive(false);
        }
        
        // With no Startbu instance, the UI still closes and the music is left as it is.
        if (Startbu.Instance != null)
        {
            Startbu.Instance.ResumeBGM();
        }
    }

    private void Update()
    {
        // Escape is checked first, so with else-if a frame with both inputs runs the close
        // sequence once, and only the right-click path plays the button sound. Neither branch
        // checks whether SettingsPanel is currently shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SettingsPanel != null)
            {
                SettingsPanel.SetActive(false);
            }

            if (FkImage != null)
            {
                FkImage.SetActive(true);
            }

            if (ESCstop != null)
            {
                ESCstop.SetActive(true);
            }

            if (SoundTEN != null)
            {
                SoundTEN.SetActive(false);
            }

            if (BGMTEN != null)
            {
                BGMTEN.SetActive(false);
            }

            if (SETEN != null)
            {
                SETEN.SetActive(false);
            }

            if (Startbu.Instance != null)
            {
                Startbu.Instance.ResumeBGM();
            }
        }
        
        else if (Input.GetMouseButtonDown(1))   //滑鼠右鍵
        {
            if (SettingsPanel != null)
            {
                SettingsPanel.SetActive(false);
            }

            if (FkImage != null)
            {
                FkImage.SetActive(true);
            }

            if (ESCstop != null)
            {
                ESCstop.SetActive(true);
            }

            if (SoundTEN != null)
            {
                SoundTEN.SetActive(false);
            }

            if (BGMTEN != null)
            {
                BGMTEN.SetActive(false);
            }

            if (SETEN != null)
            {
                SETEN.SetActive(false);
            }

            if (Startbu.Instance != null)
            {
                Startbu.Instance.ResumeBGM();
            }
            RuntimeManager.PlayOneShot("event:/UIbutton");
        }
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
