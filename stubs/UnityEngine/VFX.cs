// Stand-in for UnityEngine.VFX's VisualEffect: it stores the values set on it (the Unity engine is not available here).
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float f) { values[name] = f; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetBool(string name, bool b) { values[name] = b; }
        public void SetVector3(string name, Vector3 v) { values[name] = v; }
    }
}
