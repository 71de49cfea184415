// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI and TMP_FontAsset (TMPro): a label keeps its text and font, nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    // A font asset is a blank placeholder known by its name.
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; }

        public TMP_FontAsset font { get; set; }

        public void UpdateFontAsset()
        {
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
