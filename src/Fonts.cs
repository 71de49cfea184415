/*
 * Keeps a TextMeshPro label's text and font in step with the selected language. While enabled, it
 * listens to myString. Each time the translated string arrives, it loads the "MainFont" entry of
 * the asset table for the current locale. It applies that entry if it is a TMP font asset, then
 * sets the text.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

[RequireComponent(typeof(TextMeshProUGUI))]
public class Fonts : MonoBehaviour
{
    [Header("字體設定 (Asset Table)")]
    // 字體資料表名稱
    private string assetTableName = "New Table";
    private const string fontKey = "MainFont"; // 資料表中的 Key

    [Header("文字設定")]
    public LocalizedString myString;

    private TextMeshProUGUI _text;

    void Awake()
    {
        _text = GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Subscribing lets the Localization package deliver the current string and deliver it again on
    /// each locale change; OnDisable removes the handler so a disabled label is not updated.
    /// </summary>
    private void OnEnable()
    {
        // 註冊文字更新事件
        myString.StringChanged += UpdateUI;
    }

    private void OnDisable()
    {
        myString.StringChanged -= UpdateUI;
    }

    void UpdateUI(string localizedString)
    {
        if (_text == null) return;

        // --- 從資料表獲取對應語系的字體 ---

        // 1. 獲取當前本地化資產資料庫中，名為 fontKey 的資產
        // 這會根據目前「選中的語系 (Selected Locale)」自動回傳正確的 Asset
        var localizedAsset = LocalizationSettings.AssetDatabase.GetLocalizedAsset<UnityEngine.Object>(
            (TableReference)assetTableName,
            (TableEntryReference)fontKey
        );

        // 2. 檢查是否成功获取到字體並應用
        if (localizedAsset != null)
        {
            // A missing entry, or an asset of another type, keeps the current font, but the text
            // below is still replaced.
            if (localizedAsset is TMP_FontAsset fontAsset)
            {
                // 強制賦值新的字體
                _text.font = fontAsset;

                // 如果有極端情況比如字體沒更新，強制刷新材質
                _text.UpdateFontAsset();
            }
        }

        // 更新文字內容
        _text.text = localizedString;
    }
}
