/*
 * Runs the 144 fps option button. SwitchFPS disables vSync, targets 144 fps, calls Unlimited's
 * disable and saves the choice, while Update keeps the FPS144Hz light matching the current target.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS144bu : MonoBehaviour
{
    public int limitFPS = 144;

    void Awake()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
    }


    void Start()
    {
    }

    void Update()
    {
        UpdateFPSLogic();
    }

    public void SwitchFPS()
    {
        Option.Instance.savefps = limitFPS;
        FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");
        ApplyFPS();
        Unlimited.Instance.UnlimitedDisable();
        // 存檔
        PlayerPrefs.SetInt("SavedFPS", limitFPS);
        PlayerPrefs.Save();
    }

    void UpdateFPSLogic()
    {
        // 1. 先檢查全域模式：如果開啟「無限制」或「垂直同步」模式
        // 這些模式優先級更高，針對 144Hz 的 144 亮燈必須被拔除
        if (Unlimited.Instance.OnUnlimited || VON.Instance.OnVON)
        {
            FPS144Hz.Instance.Disable();
            return; // 直接結束，不影響正確的熄滅邏輯
        }

        // 2. 檢查當前遊戲實際幀數是否為 144
        if (Application.targetFrameRate == limitFPS)
        {
            FPS144Hz.Instance.Enable();
        }
        else
        {
            FPS144Hz.Instance.Disable();
        }
    }

    void ApplyFPS()
    {
        // 先關閉垂直同步
        QualitySettings.vSyncCount = 0;
        Option.Instance.VSync = 0;
        // This is set but not flushed here; the PlayerPrefs.Save call in SwitchFPS writes it to
        // disk along with SavedFPS.
        PlayerPrefs.SetInt("SavedVSync", 0);
        Application.targetFrameRate = limitFPS;

        Debug.Log("當前目標幀數設定為: " + limitFPS);
    }
}
