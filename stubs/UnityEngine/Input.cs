// Stand-in for UnityEngine's Input and KeyCode: keys and mouse buttons pressed by the host or a test (the Unity engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    // The keys the game reads (Unity's numbers); Mouse0 + n is mouse button n.
    public enum KeyCode
    {
        Escape = 27, Space = 32, A = 97, D = 100, F = 102, R = 114, S = 115, W = 119, LeftShift = 304, Mouse0 = 323, Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        /// <summary>host/test hook: the key (or mouse button) goes down before the next frame.</summary>
        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        /// <summary>host/test hook: the key (or mouse button) goes up before the next frame.</summary>
        public static void Release(KeyCode key) { held.Remove(key); }
        /// <summary>host/test hook: the pointer's position in screen pixels.</summary>
        public static void SetMousePosition(Vector3 screenPixels) { mousePosition = screenPixels; }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
