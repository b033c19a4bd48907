// Stand-in for the Unity engine's player loop: host hooks, Time, object life, coroutines, invokes and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path] = build; }
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }
        public static void Reset() { Engine.Reset(); }
        public static bool QuitRequested { get; internal set; }
        public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }
        public static void SetMouse(bool held, Vector3 position) { Input.SetMouse(held, position); }
        // The app goes to the background (true) or comes back (false): OnApplicationPause to every awoken behaviour.
        public static void Pause(bool paused) { Engine.Pause(paused); }
        // A tap at a GUI point (y from the top), pressed in the next frame's OnGUI.
        public static void Tap(Vector2 point) { GUI.tap = point; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    internal enum BuildMode { None, Scene, Prefab }

    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static BuildMode mode;
        internal static string pendingScene;
        static bool quitSent;

        #region Life
        internal static void Register(GameObject go)
        {
            if (mode == BuildMode.Prefab) { go.isAsset = true; return; }
            go.pending = mode == BuildMode.Scene;
            objects.Add(go);
        }

        static bool Live(GameObject go) { return !go.isAsset && !go.pending && !go.destroyed; }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.go.isAsset) return;
            if (c.go.pending) pending.Add(mb);
            else if (c.go.activeInHierarchy) Wake(mb);
        }

        // A fresh copy from Instantiate: Awake/OnEnable now, after the scene builder, or never for a prefab asset.
        internal static void Created(GameObject root)
        {
            if (root.isAsset) return;
            if (root.pending) pending.AddRange(root.GetComponentsInChildren<MonoBehaviour>(true));
            else Activate(root);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); Send(mb, "OnApplicationPause", false, typeof(bool)); }
            if (mb.en && !mb.enableSent && !mb.destroyed && mb.go.activeInHierarchy) { mb.enableSent = true; Send(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Send(mb, "OnDisable");
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (var child in go.tr.children.ToArray()) Activate(child.go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) { Disable(mb); StopAll(mb); }
            foreach (var child in go.tr.children.ToArray()) Deactivate(child.go);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!Live(go) || was == go.activeInHierarchy) return;
            if (was) Deactivate(go); else Activate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!Live(mb.go)) return;
            if (!mb.en) Disable(mb);
            else if (mb.awoken) Wake(mb);
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var all = go.GetComponentsInChildren<Component>(true);
                foreach (var c in all) if (c is MonoBehaviour mb) Disable(mb);
                foreach (var c in all) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                if (go.tr.parentT != null) go.tr.parentT.children.Remove(go.tr);
                Mark(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Send(mb, "OnDestroy"); }
                c.go.components.Remove(c);
                Kill(c);
            }
            else o.destroyed = true;
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) Kill(c);
            foreach (var child in go.tr.children) Mark(child.go);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour mb)) return;
            StopAll(mb);
            invokes.RemoveAll(x => x.mb == mb);
        }

        static void Compact()
        {
            objects.RemoveAll(x => x.destroyed);
            behaviours.RemoveAll(x => x.destroyed);
        }
        #endregion

        #region Messages
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

        // The most derived method of that name, any access; with arg, one parameter taking it (or none when message is set).
        internal static MethodInfo Method(Type type, string name, Type arg = null, bool message = false)
        {
            var key = (type, message ? "~" + name : name, arg);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    bool fits = ps.Length == 0 ? (arg == null || message)
                        : ps.Length == 1 && (arg == null ? message : ps[0].ParameterType.IsAssignableFrom(arg));
                    if (fits) { found = m; break; }
                }
            return methods[key] = found;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static object Send(MonoBehaviour mb, string name, object arg = null, Type argType = null)
        {
            var m = Method(mb.GetType(), name, argType);
            return m == null ? null : Call(mb, m, argType == null ? null : new[] { arg });
        }

        static void SendAll(GameObject go, string name, object arg, Type argType)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, name, arg, argType);
        }

        internal static void Pause(bool paused)
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Send(mb, "OnApplicationPause", paused, typeof(bool));
        }

        static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.en && mb.go.activeInHierarchy; }

        static void Phase(string name)
        {
            foreach (var mb in behaviours.ToArray()) if (mb.started && Ready(mb)) Send(mb, name);
        }
        #endregion

        #region Coroutines
        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            Advance(c, false);
            return c;
        }

        static void Advance(Coroutine c, bool endOfFrame)
        {
            if (endOfFrame) c.endFrame = Time.frameCount; else c.frame = Time.frameCount;
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more || c.done) { Finish(c); return; }
                var y = c.routine.Current;
                c.wait = y;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                else if (y is Coroutine other) { if (!other.done) other.waiter = c; else c.wait = null; }
                else if (y is IEnumerator nested)
                {
                    var n = Run(c.owner, nested);
                    if (n.done) continue;
                    c.child = n;
                    c.wait = n;
                    n.waiter = c;
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            if (c.done && !running.Contains(c)) return;
            c.done = true;
            running.Remove(c);
            var w = c.waiter;
            if (w != null && !w.done && w.wait == c) { w.child = null; Advance(w, false); }
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            if (c.child != null) Stop(c.child);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (var c in running.ToArray()) if (c.owner == mb) Stop(c);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in running.ToArray())
            {
                if (c.done || (endOfFrame ? c.endFrame : c.frame) == Time.frameCount) continue;
                bool go = c.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    Coroutine _ => false,
                    WaitForSeconds _ => !endOfFrame && Time.time >= c.until,
                    _ => !endOfFrame,
                };
                if (go) Advance(c, endOfFrame);
            }
        }
        #endregion

        #region Loop
        internal static void Frame(float dt)
        {
            // The scaled delta is the host's step times timeScale with no upper limit, so one long
            // host step gives one large delta; Unity caps Time.deltaTime at Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (var mb in behaviours.ToArray())
                if (!mb.started && Ready(mb))
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            // FixedUpdate and the physics step run once per frame with the whole scaled delta, and
            // are skipped when that delta is 0, as at timeScale 0; Unity runs them zero or more
            // times per frame at the fixed step Time.fixedDeltaTime.
            if (Time.deltaTime > 0f)
            {
                Phase("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Phase("Update");
            StepCoroutines(false);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.time || !invokes.Remove(inv) || inv.mb.destroyed) continue;
                var m = Method(inv.mb.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.mb, m, null);
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) if (c is NavMeshAgent agent && agent.en) agent.Step();
            Phase("LateUpdate");
            Visibility();
            // OnGUI gets one call per frame here, while Unity calls it at least twice per frame,
            // for layout and for repaint, and again for each input event.
            Phase("OnGUI");
            GUI.tap = null;
            StepCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            Compact();
            if (EngineHost.QuitRequested && !quitSent)
            {
                quitSent = true;
                foreach (var mb in behaviours.ToArray()) if (!mb.destroyed) Send(mb, "OnApplicationQuit");
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            Input.EndFrame();
        }

        // OnBecameVisible/Invisible for objects with an enabled Renderer whose bounds enter or leave every enabled camera's frustum.
        static void Visibility()
        {
            // Camera culling masks play no part in this test; Unity counts a renderer as seen only
            // by cameras that render its layer, and in the Editor the Scene view camera counts as
            // well.
            var planes = new List<Plane[]>();
            foreach (var cam in Object.FindObjectsOfType<Camera>()) if (cam.enabled) planes.Add(GeometryUtility.CalculateFrustumPlanes(cam));
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is Renderer r)) continue;
                    var box = r.bounds;
                    bool seen = r.enabled && planes.Exists(x => GeometryUtility.TestPlanesAABB(x, box));
                    if (seen == c.visible) continue;
                    c.visible = seen;
                    SendAll(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null, null);
                }
            }
        }

        internal static void SendTrigger(GameObject go, string name, Collider other)
        {
            if (!go.destroyed && go.activeInHierarchy) SendAll(go, name, other, typeof(Collider));
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.tr.parentT == null && !go.ddol) DestroyNow(go);
            Compact();
            var before = mode;
            mode = BuildMode.Scene;
            try { build(); }
            finally { mode = before; }
            foreach (var go in objects) go.pending = false;
            var list = pending.ToArray();
            pending.Clear();
            foreach (var mb in list) Wake(mb);
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go)) return go;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            var before = mode;
            mode = BuildMode.Prefab;
            try { go = build(); }
            finally { mode = before; }
            return prefabs[path] = go;
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.tr.parentT == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pending.Clear();
            running.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            prefabs.Clear();
            assets.Clear();
            mode = BuildMode.None;
            pendingScene = null;
            quitSent = false;
            EngineHost.QuitRequested = false;
            Time.deltaTime = Time.time = Time.unscaledTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            Physics.Clear();
            PlayerPrefs.Reload();
        }
        #endregion
    }
}
