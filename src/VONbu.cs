/*
 * Button that turns vsync on. It records 1 in Option, plays a click, sets and saves vSyncCount 1,
 * turns off the unlimited frame-rate option and moves the highlight to VON.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; // 引入 UI 功能
using UnityEngine.SceneManagement;
using TMPro;

public class VONbu : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public void SwitchFPS()
    {
        Option.Instance.VSync = 1;
        FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");

        // 先統一套用 (開啟垂直同步並存檔)
        ApplyVSync();
        Unlimited.Instance.UnlimitedDisable();
        // 切換 UI 選中背景 ---

        // 2. 開啟目標 (濃色) - 必須明確呼叫 Enable
        VON.Instance.Enable();

        VOFF.Instance.Disable();
    }


    private void ApplyVSync()
    {
        // ✅ 打開垂直緩衝
        QualitySettings.vSyncCount = 1;

        // VOFFbu writes 0 to the same key, so the last of the two buttons pressed decides the
        // saved setting.
        PlayerPrefs.SetInt("SavedVSync", 1);
        PlayerPrefs.Save();

        // 輸出資訊到控制台
        Debug.Log("VON");
    }



}
