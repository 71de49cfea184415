// Stand-in for UnityEngine's Transform and RectTransform: the hierarchy with local/world position, rotation and scale (the Unity engine is not available here).
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;
        [System.NonSerialized] Transform par;
        [System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        N.Matrix4x4 LocalMatrix
        {
            get
            {
                return N.Matrix4x4.CreateScale(ls.x, ls.y, ls.z)
                    * N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(lr.x, lr.y, lr.z, lr.w))
                    * N.Matrix4x4.CreateTranslation(lp.x, lp.y, lp.z);
            }
        }
        N.Matrix4x4 WorldMatrix { get { return par == null ? LocalMatrix : LocalMatrix * par.WorldMatrix; } }

        static Vector3 Apply(N.Matrix4x4 m, Vector3 p)
        {
            N.Vector3 v = N.Vector3.Transform(new N.Vector3(p.x, p.y, p.z), m);
            return new Vector3(v.X, v.Y, v.Z);
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
        public Vector3 TransformPoint(Vector3 p) { return Apply(WorldMatrix, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            N.Matrix4x4.Invert(WorldMatrix, out N.Matrix4x4 inv);
            return Apply(inv, p);
        }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { return par == null ? this : par.root; } }
        /// <summary>
        /// Only direct children are matched by name here; Unity's Transform.Find also takes a
        /// slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            if (par != null) par.children.Remove(this);
            par = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(s.x != 0 ? ws.x / s.x : ws.x, s.y != 0 ? ws.y / s.y : ws.y, s.z != 0 ? ws.z / s.z : ws.z);
            }
            bool now = gameObject.activeInHierarchy;
            if (was != now)
            {
                if (now) Engine.Activate(gameObject);
                else Engine.Deactivate(gameObject);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Anchors are not modelled: anchoredPosition is localPosition and rect takes its size from
        /// sizeDelta alone, whereas in Unity both depend on the anchors.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect
        {
            get { Vector2 s = sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); }
        }
    }
}
