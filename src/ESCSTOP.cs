/*
 * On Escape, plays a UI sound, shows the ESCstop panel, freezes scaled time and pauses the music
 * through BGMplayer.
 */
using UnityEngine;

public class ESCSTOP : MonoBehaviour
{
    public GameObject ESCstop;

    public bool isPaused = false;




    public static ESCSTOP Instance { get; private set; }

    void Start()
    {
        isPaused = false;
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isPaused)
        {
            
            FMODUnity.RuntimeManager.PlayOneShot("event:/UIbutton");

            if (ESCstop != null)
            {
                ESCstop.SetActive(true);
            }

            Time.timeScale = 0f;
            // Blocks repeated Escape presses. Only Start in this script sets it back to false.
            isPaused = true;


            BGMplayer.Instance.PauseBGM();



        }


    }



    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // A duplicate loses its whole GameObject, not only this component.
            Destroy(gameObject); // 防止重複創建
        }
        else
        {
            Instance = this;
           
        }
    }
}
