// Stand-in for the Unity engine: Transform (local position/rotation/scale composed through parents) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal virtual void CopyFrom(Transform t) { lp = t.lp; lr = t.lr; ls = t.ls; }

        // World position, rotation and scale in one walk up the parents.
        internal void World(out Vector3 p, out Quaternion r, out Vector3 s)
        {
            if (parentT == null) { p = lp; r = lr; s = ls; return; }
            parentT.World(out var pp, out var pr, out var ps);
            p = pp + pr * Vector3.Scale(ps, lp);
            r = pr * lr;
            s = Vector3.Scale(ps, ls);
        }

        internal void SetWorld(Vector3 p, Quaternion r, Vector3 s)
        {
            position = p;
            rotation = r;
            var ps = parentT == null ? Vector3.one : parentT.lossyScale;
            ls = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { World(out var p, out _, out _); return p; }
            set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { World(out _, out var r, out _); return r; }
            set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 lossyScale { get { World(out _, out _, out var s); return s; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value, Vector3.up); } }

        public Vector3 TransformPoint(Vector3 point)
        {
            World(out var p, out var r, out var s);
            return p + r * Vector3.Scale(s, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            World(out var p, out var r, out var s);
            var v = Quaternion.Inverse(r) * (point - p);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Enumerates a snapshot of the children, so reparenting children inside a foreach does not
        /// change which ones are visited; Unity's enumerator reads the live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void SetParentRaw(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = go.activeInHierarchy;
            World(out var wp, out var wr, out var ws);
            SetParentRaw(p);
            if (worldPositionStays) SetWorld(wp, wr, ws);
            Engine.ActiveChanged(go, was);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.nm == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.x * d.x + d.y * d.y + d.z * d.z > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }

        Vector2 ParentSize { get { return parentT is RectTransform p ? p.Size : Vector2.zero; } }
        Vector2 Size { get { var ps = ParentSize; return new Vector2(sizeDelta.x + (anchorMax.x - anchorMin.x) * ps.x, sizeDelta.y + (anchorMax.y - anchorMin.y) * ps.y); } }

        // The anchor reference point in the parent's local space: anchoredPosition is measured from it.
        Vector2 AnchorPoint
        {
            get
            {
                var ps = ParentSize;
                var pp = parentT is RectTransform p ? p.pivot : Vector2.zero;
                return new Vector2((anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x - pp.x) * ps.x,
                                   (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y - pp.y) * ps.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { var a = AnchorPoint; return new Vector2(lp.x - a.x, lp.y - a.y); }
            set { var a = AnchorPoint; lp = new Vector3(a.x + value.x, a.y + value.y, lp.z); }
        }

        public Rect rect { get { var s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
    }
}
