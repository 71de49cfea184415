/*
 * Keeps one FMOD background-music event instance at a time. Start plays a fixed event, PlayBGM
 * replaces whatever was playing, and pause, resume and stop all act on that same handle. Other
 * scripts reach it through the static Instance set in Awake, and each Awake overwrites it.
 */
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

public class BGMplayer : MonoBehaviour
{

    public static BGMplayer Instance { get; private set; }
    private EventInstance bgmInstance;

    private void Awake()
    {

        Instance = this;


    }

    void Start()
    {
        PlayBGM("event:/BGMEvent2");   // 或其他你要播的音效
    }

    void Update()
    {
        

    }

    public void PlayBGM(string fmodEventPath)
    {
        // The old event is stopped at once and released before the new one is created, so
        // switching tracks never leaves two playing.
        if (bgmInstance.isValid())
        {
            bgmInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            bgmInstance.release();
        }

        bgmInstance = RuntimeManager.CreateInstance(fmodEventPath);
        bgmInstance.start();
    }

    public void StopBGM()
    {
        if (bgmInstance.isValid())
        {
            bgmInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            bgmInstance.release();
        }
    }

    void OnDestroy()
    {
        StopBGM();
    }

    public void PauseBGM()
    {

        if (bgmInstance.isValid())
        {
            bgmInstance.setPaused(true);
        }
    }

    public void ResumeBGM()
    {
        if (bgmInstance.isValid())
        {
            bgmInstance.setPaused(false);
        }
    }

}
