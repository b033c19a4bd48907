// Stand-in for the Unity engine: Object (lifetime, Instantiate by reflection), ScriptableObject and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal string nm = "";
        internal bool destroyed;
        int id = ++lastId;

        public string name
        {
            get { return this is Component c ? c.go.nm : nm; }
            set { if (this is Component c) c.go.nm = value; else nm = value; }
        }

        public int GetInstanceID() { return id; }

        public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, false, default, default); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, false, default, default); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, true, position, rotation); }

        public static void Destroy(Object obj, float t = 0f) { if (!Dead(obj)) Engine.destroyQueue.Add((obj, Time.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go == null) return;
            if (go.tr.parentT != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.ddol = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { var all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        // Instantiate: copies the hierarchy, then every component's fields, with references into the copied hierarchy re-pointed.
        static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                // Only a shallow copy: reference fields such as lists and arrays stay shared with
                // the original, whereas Unity's Instantiate of a ScriptableObject or other asset
                // duplicates its serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.nm = original.nm + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(src, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            root.nm = src.nm + "(Clone)";
            src.tr.World(out var wp, out var wr, out var ws);
            root.tr.SetParentRaw(parent);
            if (hasPose) { root.tr.position = position; root.tr.rotation = rotation; }
            else if (parent == null || worldStays) root.tr.SetWorld(wp, wr, ws);
            Engine.Created(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.nm);
            if (src.tr is RectTransform) go.UseRect();
            go.tr.CopyFrom(src.tr);
            go.tag = src.tag;
            go.layer = src.layer;
            go.self = src.self;
            map[src] = go;
            map[src.tr] = go.tr;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).en = b.en;
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.tr.children) CloneTree(child.go, map, pairs).tr.SetParentRaw(go.tr);
            return go;
        }

        static readonly object Keep = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    var v = CopyValue(f.GetValue(from), map);
                    if (v != Keep) f.SetValue(to, v);
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // Delegate fields are carried over, and each part whose target is in the copied
            // hierarchy is re-bound to its copy; Unity's serializer does not copy plain C#
            // delegates, so there the clone keeps whatever its own initialization gave.
            if (v is Delegate d) return Redirect(d, map);
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var e in (IList)v) l.Add(CopyValue(e, map));
                return l;
            }
            var ns = t.Namespace ?? "";
            if ((ns.StartsWith("UnityEngine") && !(v is YieldInstruction)) || (!ns.StartsWith("System") && t.IsDefined(typeof(SerializableAttribute), false)))
            {
                var n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(Fields))
                    {
                        var fv = CopyValue(f.GetValue(v), map);
                        if (fv != Keep) f.SetValue(n, fv);
                    }
                return n;
            }
            return Keep;
        }

        static Delegate Redirect(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
                result = Delegate.Combine(result, part.Target is Object o && map.TryGetValue(o, out var target)
                    ? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part);
            return result;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Awake and OnEnable are not called on the new instance, which Unity's CreateInstance
        /// does.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() { return text; }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
