/*
 * Button that switches to full-screen window mode at the current size, saves mode code 1 under
 * "SavedWindowMode" and moves the highlight to Borderless. This is the mode Borderless.OnEnable
 * checks when it resyncs.
 */
using FMODUnity;
using UnityEngine;

public class BUBorderless : MonoBehaviour
{
    #region Lifecycle

    private void Awake()
    {
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
    }
    
    void Start()
    {
    }

    private void Update()
    {
        
    }

    #endregion
    
    public void SwitchToBorderless()
    {
        RuntimeManager.PlayOneShot("event:/UIbutton");
        
        Screen.SetResolution(Screen.width, Screen.height, FullScreenMode.FullScreenWindow);
            
        // Code 1 is the full-screen window (borderless), the mode set above. BUWindowed stores 3.
        PlayerPrefs.SetInt("SavedWindowMode", 1); 
        PlayerPrefs.Save();
        
        Windowed.Instance.Disable();
        Borderless.Instance.Enable();
    }
}
