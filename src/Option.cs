/*
 * Keeps game settings in a singleton that survives scene loads. Once FMOD banks load, it sets the
 * master, BGM and SE bus volumes from PlayerPrefs. After localization initializes, StartCD
 * restores the saved language, VSync and frame-rate cap. A second later, it writes defaults for
 * any of those keys that are still missing. Update then applies the savefps and VSync fields each
 * frame, so changing those fields is what changes the engine settings.
 */
using DG.Tweening;
using FMOD.Studio;
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Locale = UnityEngine.Localization.Locale;

public class Option : MonoBehaviour
{
    /// <summary>
    /// StartCD only ever assigns "zh-TW", "ja-JP" or "en" here.
    /// </summary>
    public string GameLanguage = "en";
    public static Option Instance;
    public Difficulty currentDiff = Difficulty.Normal;
    public bool Guided = false;

    public Bus masterBus;
    public Bus bgmBus;
    public Bus seBus;
    public bool chaging;
    /// <summary>
    /// Update copies this into Application.targetFrameRate whenever the two differ. Set this field
    /// rather than the engine value, or the change is undone next frame.
    /// </summary>
    public int savefps = 0;
    /// <summary>
    /// Update mirrors this into QualitySettings.vSyncCount whenever the two differ.
    /// </summary>
    public int VSync = 0;
    public bool isInitializedop = false;
    public bool isInitializedct = false;
    public int ResolutionINT;
    private Resolution[] resolutions;

    public void UpdateDifficultyDisplay()
    {

    }
    /// <summary>
    /// Bus lookups are made only after all banks report loaded. The isValid checks skip any bus
    /// path that still does not resolve. Without saved keys, volumes default to 0.4 master, 0.3 BGM
    /// and 0.5 SE.
    /// </summary>
    private IEnumerator InitFMODSliders()
    {
        while (!RuntimeManager.HaveAllBanksLoaded)
        {
            yield return null;
        }

        masterBus = RuntimeManager.GetBus("bus:/");
        bgmBus = RuntimeManager.GetBus("bus:/BGM");
        seBus = RuntimeManager.GetBus("bus:/SE");

        float savedM = PlayerPrefs.GetFloat("Volume_Master", 0.4f);
        float savedB = PlayerPrefs.GetFloat("Volume_BGM", 0.3f);
        float savedS = PlayerPrefs.GetFloat("Volume_SE", 0.5f);
        if (masterBus.isValid()) masterBus.setVolume(savedM);
        if (bgmBus.isValid()) bgmBus.setVolume(savedB);
        if (seBus.isValid()) seBus.setVolume(savedS);
    }
    /// <summary>
    /// Both coroutines run side by side. A failed Steam init is only logged and does not stop
    /// either one.
    /// </summary>
    void Start()
    {
        StartCoroutine(InitFMODSliders());
        StartCoroutine(StartCD(0.5f));
        if (!Steamworks.SteamAPI.Init())
        {
            Debug.LogError("Steamworks 初始化失敗");
        }
    }


    void Update()
    {
        if (Application.targetFrameRate != savefps)
        {
            Application.targetFrameRate = savefps;
        }

        if (QualitySettings.vSyncCount != VSync)
        {
            QualitySettings.vSyncCount = VSync;
        }
    }
    /// <summary>
    /// The first instance is kept across scene loads. Any later copy removes its own game object.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private IEnumerator StartCD(float duration)
    {
        // Once isInitializedop is set at the end, later runs exit here at once.
        if (isInitializedop) yield break;

        // AvailableLocales is only filled after this operation completes, so the lookup below
        // depends on this wait.
        yield return LocalizationSettings.InitializationOperation;

        yield return new WaitForSeconds(duration);

        if (PlayerPrefs.HasKey("SavedLanguage"))
        {
            string savedCode = PlayerPrefs.GetString("SavedLanguage");
            // An unknown saved code gives null, and the current locale and GameLanguage are then
            // left as they are.
            var locale = LocalizationSettings.AvailableLocales.GetLocale(savedCode);

            if (locale != null)
            {
                LocalizationSettings.SelectedLocale = locale;
                // The match is by prefix: a saved "ja-JP" gives "ja-JP", while "fr" gives "en".
                if (savedCode.StartsWith("zh-TW")) GameLanguage = "zh-TW";
                else if (savedCode.StartsWith("ja-JP")) GameLanguage = "ja-JP";
                else GameLanguage = "en";
            }
        }
        if (PlayerPrefs.HasKey("SavedVSync"))
        {
            int savedVSync = PlayerPrefs.GetInt("SavedVSync");

            VSync = savedVSync;
            QualitySettings.vSyncCount = VSync;

        }
        if (PlayerPrefs.HasKey("SavedFPS"))
        {
            int savedFPS = PlayerPrefs.GetInt("SavedFPS");

            savefps = savedFPS;
            Application.targetFrameRate = savefps;

        }

        // The first-run defaults below are written only after this extra second.
        yield return new WaitForSeconds(1.0f);

        // On first run the short code mapped from the active locale is saved, not the locale's
        // full code. For example, "zh-TW" stays "zh-TW" and "de" becomes "en".
        if (!PlayerPrefs.HasKey("SavedLanguage"))
        {
            var locale = LocalizationSettings.SelectedLocale;

            if (locale != null)
            {
                string code = locale.Identifier.Code;

                if (code.StartsWith("zh-TW")) GameLanguage = "zh-TW";
                else if (code.StartsWith("ja-JP")) GameLanguage = "ja-JP";
                else GameLanguage = "en";

                PlayerPrefs.SetString("SavedLanguage", GameLanguage);
                PlayerPrefs.Save();

            }
        }
        if (!PlayerPrefs.HasKey(key: "SavedVSync"))
        {
            VSync = 0;
            PlayerPrefs.SetInt(key: "SavedVSync", VSync);
            PlayerPrefs.Save();

        }
        // The default cap is 60. Update applies it on the next frame because savefps has changed.
        if (!PlayerPrefs.HasKey(key: "SavedFPS"))
        {
            savefps = 60;
            PlayerPrefs.SetInt(key: "SavedFPS", savefps);
            PlayerPrefs.Save();
            Debug.Log("當前目標幀savefps數設定為: ");

        }
        // The flag is set only after every step above has finished.
        isInitializedop = true;
    }
    /// <summary>
    /// settings.json sits in Application.persistentDataPath.
    /// </summary>
    private static string GetFilePath() => Path.Combine(Application.persistentDataPath, "settings.json");

    /// <summary>
    /// Overwrites the file with a JSON object that holds only the locale field. StartCD reads
    /// PlayerPrefs, not this file.
    /// </summary>
    public static void SaveData(string localeCode)
    {
        SettingsData data = new SettingsData { locale = localeCode };
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(GetFilePath(), json);
        Debug.Log("資料已儲存至: " + GetFilePath());
    }
    [System.Serializable]
    public class SettingsData
    {
        public string locale;
    }
    /// <summary>
    /// currentDiff starts as Normal.
    /// </summary>
    public enum Difficulty
    {
        Easy,
        Normal,
        Hard
    }
}
