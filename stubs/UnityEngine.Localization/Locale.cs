// Stand-in for Unity Localization's Locale and LocaleIdentifier (UnityEngine.Localization): a locale known by its code.
namespace UnityEngine.Localization
{
    public struct LocaleIdentifier
    {
        public LocaleIdentifier(string code)
        {
            Code = code;
        }

        public string Code { get; }

        public static implicit operator LocaleIdentifier(string code)
        {
            return new LocaleIdentifier(code);
        }
    }

    public class Locale
    {
        public LocaleIdentifier Identifier { get; set; }
    }
}
