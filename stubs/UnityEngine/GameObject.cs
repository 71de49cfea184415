// Stand-in for UnityEngine's GameObject (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool prefab;
        internal bool keep;
        Transform tr;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            // The transform's type (Transform or RectTransform) is fixed at creation.
            tr = (Transform)Activator.CreateInstance(Array.Find(components, typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            tr.Attach(this);
            this.components.Add(tr);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && !prefab && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was == activeInHierarchy) return;
            if (value) Engine.Activate(this);
            else Engine.Deactivate(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Exists(rc.m_Type0.IsInstanceOfType)) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            Engine.components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        static T First<T>(T[] all) { return all.Length > 0 ? all[0] : default(T); }

        public T GetComponent<T>() { return First(GetComponents<T>()); }
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return First(GetComponentsInChildren<T>(false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.tr.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>() { return First(GetComponentsInParent<T>()); }
        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = tr; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>
        /// The options are ignored, so a missing receiver is never reported. Unity reports one only
        /// for RequireReceiver, which this enum lacks.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (!c.destroyed) Engine.Send(c, methodName, value);
        }

        /// <summary>
        /// Only whole names are compared. Unlike Unity, a path such as "a/b" is not resolved
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return First(FindGameObjectsWithTag(tag)); }
        /// <summary>
        /// An undefined tag gives an empty array here. Unity throws a UnityException for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
