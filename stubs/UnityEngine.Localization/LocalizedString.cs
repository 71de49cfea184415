// Stand-in for Unity Localization's LocalizedString and table references (UnityEngine.Localization, .Tables): text looked up in the selected locale's string table.
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization.Tables
{
    public struct TableReference
    {
        public string TableCollectionName { get; set; }

        public static implicit operator TableReference(string tableCollectionName)
        {
            return new TableReference { TableCollectionName = tableCollectionName };
        }
    }

    public struct TableEntryReference
    {
        public string Key { get; set; }

        public static implicit operator TableEntryReference(string key)
        {
            return new TableEntryReference { Key = key };
        }
    }
}

namespace UnityEngine.Localization
{
    public class LocalizedString
    {
        public delegate void ChangeHandler(string value);

        private ChangeHandler m_ChangeHandler;

        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            TableReference = tableReference;
            TableEntryReference = entryReference;
        }

        public TableReference TableReference { get; set; }

        public TableEntryReference TableEntryReference { get; set; }

        // As in Unity: a new handler hears the current text at once and every change of SelectedLocale after.
        public event ChangeHandler StringChanged
        {
            add
            {
                if (m_ChangeHandler == null)
                {
                    LocalizationSettings.SelectedLocaleChanged += HandleLocaleChange;
                }
                m_ChangeHandler += value;
                value(GetLocalizedString());
            }
            remove
            {
                m_ChangeHandler -= value;
                if (m_ChangeHandler == null)
                {
                    LocalizationSettings.SelectedLocaleChanged -= HandleLocaleChange;
                }
            }
        }

        public string GetLocalizedString()
        {
            return LocalizationSettings.GetString(TableReference.TableCollectionName, TableEntryReference.Key);
        }

        private void HandleLocaleChange(Locale locale)
        {
            m_ChangeHandler?.Invoke(GetLocalizedString());
        }
    }
}
