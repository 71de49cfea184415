// Stand-in for UnityEngine's Time, Debug, Application, PlayerPrefs, JsonUtility, Screen, QualitySettings, LayerMask, ScriptableObject and attributes (the Unity engine is not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output("log: " + message); }
        public static void LogWarning(object message) { Engine.Output("warning: " + message); }
        public static void LogError(object message) { Engine.Output("error: " + message); }
        public static void LogException(Exception exception) { Engine.Output("exception: " + exception); }
        /// <summary>
        /// Draws nothing in this stub, whereas Unity draws the ray as a line in the editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game");

        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always true in this stub. Unity gives false while the editor is not in play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            internal set { dataPath = value; }
        }
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = Read();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, JsonElement> Read()
        {
            string path = FilePath;
            return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
        }
        internal static void Load() { values = Read(); }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void SetInt(string key, int value) { values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetFloat(string key, float value) { values[key] = JsonSerializer.SerializeToElement((double)value); }
        public static void SetString(string key, string value) { values[key] = JsonSerializer.SerializeToElement(value); }
        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : 0;
        }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties and skips
        /// private fields even when they are marked SerializeField. Unity's JsonUtility writes
        /// public and SerializeField fields and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        static readonly Resolution[] display =
        {
            Res(800, 600, 60), Res(1024, 768, 60), Res(1176, 664, 60), Res(1280, 720, 60), Res(1280, 720, 144),
            Res(1920, 1080, 60), Res(1920, 1080, 144), Res(1920, 1200, 60), Res(2560, 1440, 60)
        };
        static Resolution Res(int w, int h, int hz) { return new Resolution { width = w, height = h, refreshRate = hz }; }

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        /// <summary>
        /// A fixed list of modes in this stub. Unity lists the modes the connected monitor
        /// supports.
        /// </summary>
        public static Resolution[] resolutions { get { return (Resolution[])display.Clone(); } }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }

        internal static void Clear()
        {
            width = 1920;
            height = 1080;
            fullScreenMode = FullScreenMode.FullScreenWindow;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object here. Unity's CreateInstance also runs the new instance's
        /// Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T)); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
