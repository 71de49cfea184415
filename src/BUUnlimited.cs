/*
 * Button that removes the frame-rate cap. SwitchFPS turns vSync off, sets targetFrameRate to -1
 * (limitFPS's default), saves limitFPS under "SavedFPS" and highlights Unlimited. Update keeps
 * that highlight in step with the current state every frame.
 */
using FMODUnity;
using UnityEngine;

public class BUUnlimited : MonoBehaviour
{
    #region Data & Parameters
    
    public int limitFPS = -1;
    
    #endregion
    
    #region Lifecycle

    private void Awake()
    {
        // Clicks register only where the sprite's alpha is at least 0.5, so transparent parts of
        // the button image ignore the pointer.
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 0.5f;
    }

    void Start()
    {
    }

    private void Update()
    {
        UpdateFPSLogic();
    }

    #endregion

    public void SwitchFPS()
    {
        Option.Instance.savefps = limitFPS;
        RuntimeManager.PlayOneShot("event:/UIbutton");
        
        ApplyFPS();
        
        PlayerPrefs.SetInt("SavedFPS", limitFPS);
        PlayerPrefs.Save();
        
        Unlimited.Instance.UnlimitedEnable();
    }
    
    private void UpdateFPSLogic()
    {
        // Either flag being set forces the highlight off whatever the frame rate; otherwise it
        // stays on only while targetFrameRate equals limitFPS, which is -1 unless changed in the
        // Inspector.
        if (Unlimited.Instance.OnUnlimited || VON.Instance.OnVON)
        {
            Unlimited.Instance.UnlimitedDisable();
        }
        
        else
        {
            if (Application.targetFrameRate == limitFPS) 
            { 
                Unlimited.Instance.UnlimitedEnable();
            }
            else
            {
                Unlimited.Instance.UnlimitedDisable();
            }
        }
    }
    
    private void ApplyFPS()
    {
        QualitySettings.vSyncCount = 0; 
        Option.Instance.VSync = 0;
        PlayerPrefs.SetInt("SavedVSync", 0);
        
        Application.targetFrameRate = -1; 
            
        Debug.Log("當前目標幀數設定為Unlimited");
    }
}
