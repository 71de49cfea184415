/*
 * Button that turns vsync off. It records 0 in Option, plays a click, and sets and saves
 * vSyncCount 0. It re-enables the unlimited frame-rate option when targetFrameRate is -1, then
 * moves the highlight from VON to VOFF.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; // 引入 UI 功能
using UnityEngine.SceneManagement;
using TMPro;

public class VOFFbu : MonoBehaviour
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

        Option.Instance.VSync = 0;
        FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");
        ApplyVSync();
        // -1 is Unity's value for having no explicit frame-rate target.
        if (Application.targetFrameRate == -1)
        {
            Unlimited.Instance.UnlimitedEnable();
        }
        // 切換 UI 選中背景 ---

        // 2. 開啟目標 (濃色) - 必須明確呼叫 Enable
        VON.Instance.Disable();
        VOFF.Instance.Enable();
    }


    private void ApplyVSync()
    {

        //重設垂直緩衝
        QualitySettings.vSyncCount = 0;

        PlayerPrefs.SetInt("SavedVSync", 0);
        PlayerPrefs.Save();

        // 輸出資訊到控制台
        Debug.Log("VOFF");
    }



}
