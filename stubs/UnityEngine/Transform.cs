// Stand-in for Unity's Transform and RectTransform: the object tree and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 lp;
        [SerializeField] internal Quaternion lr = Quaternion.identity;
        [SerializeField] internal Vector3 ls = Vector3.one;
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return p ? p.TransformPoint(lp) : lp; }
            set { lp = p ? p.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return p ? p.rotation * lr : lr; }
            set { lr = p ? Quaternion.Inverse(p.rotation) * value : value; }
        }

        public Vector3 lossyScale { get { return p ? Vector3.Scale(p.lossyScale, ls) : ls; } }

        public Vector3 TransformPoint(Vector3 v)
        {
            v = lp + lr * Vector3.Scale(ls, v);
            return p ? p.TransformPoint(v) : v;
        }

        public Vector3 InverseTransformPoint(Vector3 v)
        {
            if (p) v = p.InverseTransformPoint(v);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform root { get { return p ? p.root : this; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public bool IsChildOf(Transform other) { return this == other || (p && p.IsChildOf(other)); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent && parent.IsChildOf(this)) { Debug.LogError("Cannot make '" + name + "' a child of itself or its children."); return; }
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Attach(parent);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var s = parent ? parent.lossyScale : Vector3.one;
                ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
            }
            if (was != gameObject.activeInHierarchy) Player.ActiveChanged(gameObject, !was);
        }

        // Re-links without keeping the world placement and without messages.
        internal void Attach(Transform parent)
        {
            if (p) p.children.Remove(this);
            else if (!parent) return;
            if (!parent) gameObject.scene = root.gameObject.scene;
            p = parent;
            if (parent) parent.children.Add(this);
        }

        // A path of child names ("a/b"), inactive children included.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        /// <summary>
        /// Enumerates a copy of the child list taken at the start, so reparenting during a foreach
        /// does not change which children it visits; Unity's enumerator reads the live child list
        /// by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    // Without a layout system the rect's size is sizeDelta.
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);

        internal RectTransform() { }

        /// <summary>
        /// Unity's rect begins at minus pivot times size, so with a centred pivot x and y are minus
        /// half the size; here they are always 0.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }
}
