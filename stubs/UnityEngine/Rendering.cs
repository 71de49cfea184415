// Stand-in for UnityEngine's Camera, renderers, Sprite, Texture2D, Material and Shader: they store what they are given, nothing is drawn (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main { get { return Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera")); } }

        /// <summary>
        /// Only an orthographic camera with no rotation is modelled; Unity's ScreenToWorldPoint
        /// also accounts for perspective and the camera's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize,
                c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height,
                p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;
        [NonSerialized] MaterialPropertyBlock block;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        // No material is assigned here, so the shared one is this renderer's own copy once handed out.
        public Material sharedMaterial { get { return own; } }
        public Material material { get { return own ?? (own = new Material("Default-Material (Instance)")); } }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            if (block != null) foreach (KeyValuePair<int, float> kv in block.values) properties.values[kv.Key] = kv.Value;
        }
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = new MaterialPropertyBlock();
            foreach (KeyValuePair<int, float> kv in properties.values) block.values[kv.Key] = kv.Value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Sprite : Object
    {
        /// <summary>host/test hook: a named empty sprite (blank placeholder art).</summary>
        public static Sprite Blank(string name) { return new Sprite { name = name }; }
    }

    public class Texture2D : Object
    {
    }

    public sealed class Shader : Object
    {
        static readonly List<string> ids = new List<string>();

        public static int PropertyToID(string name)
        {
            int i = ids.IndexOf(name);
            if (i >= 0) return i;
            ids.Add(name);
            return ids.Count - 1;
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal Material(string name) { this.name = name; }

        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public void SetTexture(string name, Texture2D value) { values[name] = value; }
    }

    public sealed class MaterialPropertyBlock
    {
        /// <summary>
        /// Only floats are kept here, unlike Unity's MaterialPropertyBlock, which also holds
        /// vectors, colours, textures and matrices.
        /// </summary>
        internal readonly Dictionary<int, float> values = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) { values[nameID] = value; }
    }
}
