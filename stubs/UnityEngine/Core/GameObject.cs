// Stand-in for the Unity engine: GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool self = true, isAsset, pending, ddol;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            nm = name;
            Engine.Register(this);
            tr = new Transform();
            Attach(tr);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
        /// defined in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) Engine.behaviours.Add(mb);
        }

        // A RectTransform takes the place of the plain Transform, as in the engine.
        internal void UseRect()
        {
            var old = tr;
            tr = new RectTransform();
            tr.go = this;
            tr.CopyFrom(old);
            components[components.IndexOf(old)] = tr;
            tr.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = tr;
            foreach (var child in old.children) { child.parentT = tr; tr.children.Add(child); }
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(tr is RectTransform)) UseRect();
                return tr;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t) l.Add(t);
            foreach (var child in go.tr.children) Collect(child.go, includeInactive, l);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = tr; t != null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy)
                    foreach (var c in t.go.components) if (c is T found) return found;
            return default;
        }

        /// <summary>
        /// The whole name is compared, so a name containing '/' only matches an object named
        /// exactly that; Unity treats such a name as a hierarchy path and walks down it.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects) if (!go.destroyed && go.nm == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    var m = Engine.Method(mb.GetType(), methodName, value?.GetType(), true);
                    if (m == null) continue;
                    received = true;
                    Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool visible;

        public GameObject gameObject
        {
            get
            {
                if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                return go;
            }
        }

        public Transform transform { get { return gameObject.tr; } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>(bool includeInactive = false) { return gameObject.GetComponentInParent<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool en = true;

        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; if (this is MonoBehaviour mb) Engine.EnabledChanged(mb); }
        }

        public bool isActiveAndEnabled { get { return en && go.activeInHierarchy; } }
    }
}
