// Stand-in for FMOD for Unity's RuntimeManager (FMODUnity): banks are loaded at once, buses exist at once, instances are kept in a list.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        internal static readonly List<EventInstance> instances = new List<EventInstance>();
        private static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>();

        static RuntimeManager()
        {
            Engine.Resetting += () =>
            {
                instances.Clear();
                buses.Clear();
            };
        }

        // host/test hook: every created instance not yet released, in creation order.
        public static IReadOnlyList<EventInstance> Instances
        {
            get { return instances; }
        }

        public static bool HaveAllBanksLoaded
        {
            get { return true; }
        }

        public static EventInstance CreateInstance(string path)
        {
            EventInstance instance = new EventInstance { handle = new Handle { path = path } };
            instances.Add(instance);
            return instance;
        }

        public static void PlayOneShot(string path, Vector3 position = new Vector3())
        {
            EventInstance instance = CreateInstance(path);
            instance.start();
            instance.release();
        }

        // The same bus for the same path.
        public static Bus GetBus(string path)
        {
            if (!buses.TryGetValue(path, out Bus bus))
            {
                bus = new Bus { handle = new Handle() };
                buses.Add(path, bus);
            }
            return bus;
        }
    }
}
