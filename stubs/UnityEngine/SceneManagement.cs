// Stand-in for UnityEngine.SceneManagement: scenes are registered builders run by the engine's loading (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Scene active;
        static string next;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { next = sceneName; }

        /// <summary>host/test hook: registers the code that builds a scene's objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>host/test hook: loads a scene at once, replacing every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadSceneNow(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.destroyed && !go.prefab && !go.keep && go.transform.parent == null) Engine.DestroyNow(go);
            active = new Scene { name = name };
            Engine.building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                Engine.building = false;
            }
            Engine.WakePending();
            Engine.DestroyDue();
        }

        internal static void LoadPending()
        {
            if (next == null) return;
            string name = next;
            next = null;
            LoadSceneNow(name);
        }

        internal static void Clear()
        {
            active = default(Scene);
            next = null;
        }
    }
}
