/*
 * Switches the game language to English when EnGame is called. It plays the UI click sound,
 * records "en" on Option, selects the registered "en" Locale and saves that code under
 * "SavedLanguage". If no such locale is registered, it logs an error and leaves the selected
 * locale unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using FMODUnity;

public class EnChange : MonoBehaviour
{
    private void Awake()
    {
        Image uiImage = GetComponent<Image>();
        // Clicks count only where the sprite's alpha is at least 0.5.
        uiImage.alphaHitTestMinimumThreshold = 0.5f;
    }

    void Start()
    {
    }

    // EN切換功能
    public void EnGame(string localeCode)
    {
        // 播放 UI 按鈕音效
        RuntimeManager.PlayOneShot("event:/UIbutton");

        // Whatever the caller passes, the code used from here on is "en".
        localeCode = "en";

        // 記錄玩家選擇的語系
        Option.Instance.GameLanguage = "en";

        // 1. 透過 LocalizationSettings.AvailableLocales 獲取註冊過的語系清單
        Locale selectedLocale = LocalizationSettings.AvailableLocales.GetLocale(localeCode);

        // 2. 檢查是否有找到該語系，若找到則進行切換
        if (selectedLocale != null)
        {
            // 切換系統語系（這會觸發所有 LocalizedString 與 LocalizedObject 的更新）
            LocalizationSettings.SelectedLocale = selectedLocale;

            // 儲存玩家最後選擇的語系（字串形式）
            PlayerPrefs.SetString("SavedLanguage", localeCode);
            PlayerPrefs.Save();

            Debug.Log("語系已同步切換至: " + localeCode);
        }
        else
        {
            // 如果代碼填錯（例如打成 "english" 而非 "en"），會進到這行報錯
            Debug.LogError("找不到語系代碼: " + localeCode + "，請檢查 Localization Settings 中的代碼。");
        }
    }

    void Update()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
