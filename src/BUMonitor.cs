/*
 * Button that applies a fixed frame-rate cap. Each frame Update copies
 * Monitor.Instance._monitorfps into limitFPS, first seeding that value from
 * Application.targetFrameRate when it is 0. SwitchFPS then records limitFPS in Option, applies it
 * with vSync off, saves it under "SavedFPS" and moves the highlight from Unlimited to Monitor.
 */
using FMODUnity;
using UnityEngine;

public class BUMonitor : MonoBehaviour
{
    #region Data & Parameters

    public int limitFPS;
    
    #endregion
    
    #region Lifecycle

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
        
        Monitor.Instance.MonitorEnable();
        Unlimited.Instance.UnlimitedDisable();
    }
    
    private void UpdateFPSLogic()
        {
            // Monitorfp is read before the zero check, so on the frame where the seed happens
            // limitFPS still takes 0 and only picks up the seeded value on the next frame.
            int Monitorfp = Monitor.Instance._monitorfps;
            if (Monitor.Instance._monitorfps == 0)
            {
                Monitor.Instance._monitorfps = Application.targetFrameRate;
            }
    
            if (limitFPS != Monitorfp)
            {
                limitFPS = Monitorfp;
            }

        }
    
    private void ApplyFPS()
    {
        // targetFrameRate is honoured only while vSyncCount is 0; Option holds it and it is saved.
        QualitySettings.vSyncCount = 0; 
        Option.Instance.VSync = 0;
        PlayerPrefs.SetInt("SavedVSync", 0);
            
        Application.targetFrameRate = limitFPS;
            
        Debug.Log("當前目標幀數設定為: " + limitFPS);
    }
}
