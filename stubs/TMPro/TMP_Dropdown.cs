// Stand-in for TextMeshPro's TMP_Dropdown (TMPro): a list of options, the chosen index and its change event.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

namespace TMPro
{
    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private int m_Value;

        public TMP_Text captionText { get; set; }

        public List<OptionData> options { get; } = new List<OptionData>();

        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        // As in TextMeshPro: ignored while there are no options or when unchanged; otherwise clamped, shown and announced.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0)
                {
                    return;
                }
                m_Value = System.Math.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        /// <summary>
        /// Unlike TextMeshPro, whose ClearOptions also refreshes the caption, this stub leaves
        /// captionText showing the old option's text until AddOptions or a change of value
        /// refreshes it.
        /// </summary>
        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                this.options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = options.Count > 0 ? options[System.Math.Clamp(m_Value, 0, options.Count - 1)].text : "";
            }
        }
    }
}
