using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

/// <summary>
/// Frame-rate cap button; SwitchFPS applies and saves the cap, while Update keeps the FPS60Hz
/// highlight in step with the current target frame rate.
/// </summary>
public class FPS60bu : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
    }

    public int limitFPS = 60;

    void Start()
    {
    }

    void Update()
    {
        UpdateFPSLogic();
    }

    public void SwitchFPS()
    {
        // The Unlimited highlight is cleared here, but the FPS60Hz highlight is left to the next
        // Update.
        Option.Instance.savefps = limitFPS;
        RuntimeManager.PlayOneShot("event:/UIbutton");
        ApplyFPS();
        Unlimited.Instance.UnlimitedDisable();
        PlayerPrefs.SetInt("SavedFPS", limitFPS);
        PlayerPrefs.Save();
    }

    private void UpdateFPSLogic()
    {
        // Unlimited or VON being on overrides a matching frame rate, so the highlight stays off in
        // those modes.
        if (Unlimited.Instance.OnUnlimited || VON.Instance.OnVON)
        {
            FPS60Hz.Instance.Disable();
        }
        else if (Application.targetFrameRate == limitFPS)
        {
            FPS60Hz.Instance.Enable();
        }
        else
        {
            FPS60Hz.Instance.Disable();
        }
    }

    private void ApplyFPS()
    {
        // vSyncCount must be 0, otherwise Unity ignores targetFrameRate and follows the display
        // refresh rate; Option holds it and the save keeps it off at the next start.
        QualitySettings.vSyncCount = 0;
        Option.Instance.VSync = 0;
        PlayerPrefs.SetInt("SavedVSync", 0);
        Application.targetFrameRate = limitFPS;
        Debug.Log("當前目標幀數設定為: " + limitFPS);
    }
}
