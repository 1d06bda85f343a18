// Stands in for Unity's UnityEngine.Transform and RectTransform: hierarchy, local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        protected internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position { get { return par is null ? lp : par.TransformPoint(lp); } set { lp = par is null ? value : par.InverseTransformPoint(value); } }
        public Quaternion rotation { get { return par is null ? lr : par.rotation * lr; } set { lr = par is null ? value : Quaternion.Inverse(par.rotation) * value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 p) { Vector3 v = lr * Vector3.Scale(ls, p) + lp; return par is null ? v : par.TransformPoint(v); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(par is null)) p = par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (!(t.par is null)) t = t.par; return t; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!p) p = null;
            if (!(p is null) && p.IsChildOf(this)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            if (!(par is null)) par.kids.Remove(this);
            par = p;
            if (!(p is null)) p.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; ls = p is null ? ws : Div(ws, p.lossyScale); }
            Engine.Activated(go);
        }
        public bool IsChildOf(Transform p) { for (Transform t = this; !(t is null); t = t.par) if (ReferenceEquals(t, p)) return true; return false; }
        public int childCount => kids.Count;
        // Direct child by name; "a/b" walks a path, as Unity's Find does.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string s in n.Split('/')) { t = t.kids.Find(k => k.name == s); if (t is null) return null; }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetSiblingIndex(int index)
        {
            // Root transforms keep their order here, while Unity reorders them among the scene's
            // root objects.
            if (par is null) return;
            par.kids.Remove(this);
            par.kids.Insert(Math.Clamp(index, 0, par.kids.Count), this);
        }
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        // AddComponent<RectTransform>() replaces the plain Transform, keeping pose, parent and children.
        internal Transform Replace(Transform n)
        {
            n.lp = lp; n.lr = lr; n.ls = ls; n.par = par; n.kids = kids; n.go = go;
            if (!(par is null)) par.kids[par.kids.IndexOf(this)] = n;
            foreach (Transform k in kids) k.par = n;
            go.comps[go.comps.IndexOf(this)] = n; go.tr = n; destroyed = true;
            return n;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
