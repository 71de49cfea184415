// Stand-in for Unity Localization's LocalizationSettings (UnityEngine.Localization.Settings) and the Addressables operation handle it returns:
// locales and tables come from the plain files under Localization/ beside the program (locales.json, <Table>.<code>.json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using TMPro;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    // Loading is done at once: the handle is done, and a coroutine yielding it goes on at once.
    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        public bool IsDone
        {
            get { return true; }
        }

        /// <summary>
        /// Gives default (null here, since the handle's type is a class) in this stub, unlike
        /// Addressables, whose WaitForCompletion returns the operation's loaded result.
        /// </summary>
        public TObject WaitForCompletion()
        {
            return default(TObject);
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return false;
        }

        void IEnumerator.Reset()
        {
        }
    }
}

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();

        // Null for a code not in the project.
        public Locale GetLocale(LocaleIdentifier id)
        {
            return Locales.Find(l => l.Identifier.Code == id.Code);
        }
    }

    public class LocalizedAssetDatabase
    {
        private readonly Dictionary<string, TMP_FontAsset> m_Fonts = new Dictionary<string, TMP_FontAsset>();

        internal LocalizedAssetDatabase()
        {
            Engine.Resetting += () => m_Fonts.Clear();
        }

        // The asset tables hold font asset names; a font is a blank placeholder asset of that name.
        public TObject GetLocalizedAsset<TObject>(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null) where TObject : Object
        {
            string name = LocalizationSettings.Lookup(tableReference.TableCollectionName, tableEntryReference.Key, locale);
            if (name == null)
            {
                return null;
            }
            if (!m_Fonts.TryGetValue(name, out TMP_FontAsset font))
            {
                font = ScriptableObject.CreateInstance<TMP_FontAsset>();
                font.name = name;
                m_Fonts.Add(name, font);
            }
            return font as TObject;
        }
    }

    public class LocalizationSettings
    {
        private static LocalesProvider s_Locales;
        private static readonly Dictionary<string, Dictionary<string, string>> s_Tables = new Dictionary<string, Dictionary<string, string>>();
        private static Locale s_Selected;

        static LocalizationSettings()
        {
            Engine.Resetting += () =>
            {
                s_Selected = null;
                SelectedLocaleChanged = null;
            };
        }

        public static event Action<Locale> SelectedLocaleChanged;

        public static AsyncOperationHandle<LocalizationSettings> InitializationOperation
        {
            get { return new AsyncOperationHandle<LocalizationSettings>(); }
        }

        public static LocalizedAssetDatabase AssetDatabase { get; } = new LocalizedAssetDatabase();

        public static LocalesProvider AvailableLocales
        {
            get
            {
                if (s_Locales == null)
                {
                    s_Locales = new LocalesProvider();
                    foreach (string code in Read<List<string>>("locales.json") ?? new List<string>())
                    {
                        s_Locales.Locales.Add(new Locale { Identifier = code });
                    }
                }
                return s_Locales;
            }
        }

        // At first the machine's language (or its parent language) if the project has it, else English.
        public static Locale SelectedLocale
        {
            get
            {
                if (s_Selected == null)
                {
                    for (CultureInfo culture = CultureInfo.CurrentUICulture; s_Selected == null && culture.Name != ""; culture = culture.Parent)
                    {
                        s_Selected = AvailableLocales.GetLocale(culture.Name);
                    }
                    s_Selected = s_Selected ?? AvailableLocales.GetLocale("en");
                }
                return s_Selected;
            }
            set
            {
                if (ReferenceEquals(s_Selected, value))
                {
                    return;
                }
                s_Selected = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }

        // The entry's text in the selected locale's table, or Unity's untranslated-text message.
        internal static string GetString(string table, string key)
        {
            return Lookup(table, key, null) ?? "No translation found for '" + key + "' in " + table;
        }

        internal static string Lookup(string table, string key, Locale locale)
        {
            locale = locale ?? SelectedLocale;
            if (locale == null || key == null)
            {
                return null;
            }
            string file = table + "." + locale.Identifier.Code + ".json";
            if (!s_Tables.TryGetValue(file, out Dictionary<string, string> entries))
            {
                entries = Read<Dictionary<string, string>>(file) ?? new Dictionary<string, string>();
                s_Tables.Add(file, entries);
            }
            return entries.TryGetValue(key, out string value) ? value : null;
        }

        private static T Read<T>(string file) where T : class
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Localization", file);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : null;
        }
    }
}
