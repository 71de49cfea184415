/*
 * Button that switches to a window at the current screen size, saves mode code 3 under
 * "SavedWindowMode" and moves the highlight from Borderless to Windowed.
 */
using FMODUnity;
using UnityEngine;

public class BUWindowed : MonoBehaviour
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
    
    public void SwitchToWindowed()
    {
        RuntimeManager.PlayOneShot("event:/UIbutton");
        
        Screen.SetResolution(Screen.width, Screen.height, FullScreenMode.Windowed);
            
        PlayerPrefs.SetInt("SavedWindowMode", 3); 
        PlayerPrefs.Save();
        
        Windowed.Instance.Enable();
        Borderless.Instance.Disable();
    }
}
