/*
 * Closes the pause panel. Escape, a right click (which also plays a click sound) or the
 * RestartGame button hides ESCstop, sets Time.timeScale back to 1, clears ESCSTOP's pause flag and
 * resumes the music through BGMplayer. Each of these does nothing while Datasana's HP is 0 or less
 * or Movesana reports Die.
 */
using UnityEngine;
using UnityEngine.SceneManagement; // ☆ 這是切換場景必須的函式庫
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI; // 一定要引入 UI 命名空間

public class StopESCbu : MonoBehaviour
{
    // ==========================================
    // 1. 在 Inspector 中把 Panel 根物件拖進來
    // ==========================================
    public GameObject ESCstop;  

    void Awake()
    {
        // Clicks only register on pixels with an alpha of at least 0.5.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
        
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Datasana.Instance.HP <= 0 || Movesana.Instance.Die == true)
            {
                    return;
            }
            else

           
            // 你的邏輯：修改 Panel 的 SetActive 狀態 ☆
            if (ESCstop != null) ESCstop.SetActive(false);
            Time.timeScale = 1;
            // Clearing this flag is what lets pause-checking scripts such as BossAnime run their
            // Update again.
            ESCSTOP.Instance.isPaused = false;
            BGMplayer.Instance.ResumeBGM();
        }
            else if (Input.GetMouseButtonDown(1))
            {
                if (Datasana.Instance.HP <= 0 || Movesana.Instance.Die == true)
                {
                    return;
                }
                else

                   

                    // 你的邏輯：修改 Panel 的 SetActive 狀態 ☆
                    if (ESCstop != null) ESCstop.SetActive(false);
                Time.timeScale = 1;
                ESCSTOP.Instance.isPaused = false;
                BGMplayer.Instance.ResumeBGM();
                FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");
            }
    }

    public void RestartGame()
    {
        // The same check as the key and mouse paths, so the button does not close the panel in
        // that state either.
        if (Datasana.Instance.HP <= 0 || Movesana.Instance.Die == true)
        {
            return;
        }
        FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");
        if (ESCstop != null) ESCstop.SetActive(false);
        Time.timeScale = 1;
        ESCSTOP.Instance.isPaused = false;
        BGMplayer.Instance.ResumeBGM();
    }
}
