/*
 * Switches the game language to Traditional Chinese ("zh-TW") when CHGame is called. It plays the
 * UI click sound and records the choice on Option. It then waits for localization to finish
 * initializing, selects the matching Locale and saves its code under "SavedLanguage".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using FMODUnity;

public class ChChange : MonoBehaviour,
                         IPointerEnterHandler,
                         IPointerExitHandler
{
    private void Awake()
    {
        Image uiImage = GetComponent<Image>();
        // Clicks register only where the sprite's alpha is at least 0.5, so transparent corners do
        // not catch the pointer.
        uiImage.alphaHitTestMinimumThreshold = 0.5f;
    }

    void Start()
    {
    }

    // CH切換功能
    public void CHGame()
    {
        // 播放 UI 按鈕音效
        RuntimeManager.PlayOneShot("event:/UIbutton");

         // Option.GameLanguage is set before the lookup, so it changes even when the locale is not
         // found.
         string code = "zh-TW";
        // 記錄玩家選擇的語系
        Option.Instance.GameLanguage = "zh-TW";

        // 1. 確保本地化系統已經完全初始化
        if (!LocalizationSettings.InitializationOperation.IsDone)
        {
            // Blocks until initialization is done so that the locale list is loaded before
            // GetLocale searches it.
            LocalizationSettings.InitializationOperation.WaitForCompletion();
        }

        // 2. 透過可用語系列表中的代碼取得 Locale 實例
        Locale targetLocale = LocalizationSettings.AvailableLocales.GetLocale(code);

        if (targetLocale != null)
        {
            // 3. 強制切換當前區域設定
            // 這會觸發所有 LocalizedObject 與 LocalizedString 的更新事件
            LocalizationSettings.SelectedLocale = targetLocale;

            // 4. 持久化儲存玩家選擇
            PlayerPrefs.SetString("SavedLanguage", code);
            PlayerPrefs.Save();

            Debug.Log("語系強制切換為: " + code);
        }
        else
        {
            // 代表 code 不在列表中
            Debug.Log("語系 " + code + "為null");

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
