// Stand-in for the Unity engine: the leaf scene components and assets (Camera, renderers, materials, lights, animators, particles, audio, textures, IMGUI).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var cam in Object.FindObjectsOfType<Camera>()) if (cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Pixels from the bottom-left of the screen; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanV = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), tanH = tanV * aspect;
            return new Vector3((local.x / (local.z * tanH) * 0.5f + 0.5f) * Screen.width, (local.y / (local.z * tanV) * 0.5f + 0.5f) * Screen.height, local.z);
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; color = source.color; floats = new Dictionary<int, float>(source.floats); name = source.name; }

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool instanced;

        // The first read gives this renderer its own copy, as the engine does; a renderer set up without a
        // material gets a plain one, as an editor-made renderer always has one.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material(Shader.Find("Standard"));
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }

        // The world box of a unit cube under this transform.
        public Bounds bounds
        {
            get
            {
                var t = transform;
                Vector3 s = t.lossyScale * 0.5f, ax = t.rotation * new Vector3(s.x, 0f, 0f), ay = t.rotation * new Vector3(0f, s.y, 0f), az = t.rotation * new Vector3(0f, 0f, s.z);
                var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.position, e * 2f);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    // There is no animation to run, so Play does nothing.
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    // Plays for its duration (each particle living startLifetime after emission stops), looping or not; nothing is drawn.
    // With collision messages: the particles' reach is the bounds of a collider on this object (the placeholder may keep it
    // disabled, then it is only the particles' shape); each frame while emitting, every enabled collider of another active
    // object that overlaps it is sent to this object's scripts as OnParticleCollision(that collider's object).
    public sealed class ParticleSystem : MonoBehaviour
    {
        [SerializeField] float duration = 5f;
        [SerializeField] bool looping = true;
        [SerializeField] bool playOnAwake = true;
        [SerializeField] MinMaxCurve startLifetime = 5f;
        [SerializeField] MinMaxGradient startColor = Color.white;
        enum State { Stopped, Playing, Stopping }
        State state;
        float clock;

        public bool isStopped { get { return state == State.Stopped; } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play(bool withChildren = true) { Each(withChildren, ps => ps.PlaySelf()); }
        public void Stop(bool withChildren = true) { Each(withChildren, ps => { if (ps.state == State.Playing) ps.Enter(State.Stopping); }); }

        void Each(bool withChildren, Action<ParticleSystem> act)
        {
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) act(ps);
            else act(this);
        }

        void PlaySelf() { if (state != State.Playing) Enter(State.Playing); }

        void Enter(State s) { state = s; clock = 0f; }

        void OnEnable() { if (playOnAwake) PlaySelf(); }
        void OnDisable() { Enter(State.Stopped); }

        void Update()
        {
            if (state == State.Stopped) return;
            var reach = GetComponent<Collider>();
            if (state == State.Playing && reach != null)
                foreach (var other in Physics.Overlapping(reach))
                    if (other.go != go) SendMessage("OnParticleCollision", other.go, SendMessageOptions.DontRequireReceiver);
            clock += Time.deltaTime;
            if (state == State.Playing && clock >= duration)
            {
                if (looping) clock -= duration;
                else Enter(State.Stopping);
            }
            if (state == State.Stopping && clock >= startLifetime.constantMax) Enter(State.Stopped);
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }

            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.looping; } set { ps.looping = value; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
            public MinMaxGradient startColor { get { return ps.startColor; } set { ps.startColor = value; } }
        }

        [Serializable]
        public struct MinMaxCurve
        {
            public float constantMax;
            public MinMaxCurve(float constant) { constantMax = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public sealed class AudioClip : Object
    {
        int samples, frequency;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // Silent: a clip counts as playing for its length (in unscaled time), a looped one until stopped.
    public sealed class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float startedAt, oneShotsEnd;

        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                bool main = playing && clip != null && (loop || now - startedAt < clip.length);
                return main || now < oneShotsEnd;
            }
        }

        public void Play() { if (clip != null) { playing = true; startedAt = Time.unscaledTime; } }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) oneShotsEnd = Math.Max(oneShotsEnd, Time.unscaledTime + clip.length); }
        public void Stop() { playing = false; oneShotsEnd = 0f; }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture { }

    public sealed class Sprite : Object { }

    // Immediate-mode GUI: nothing is drawn; the host's tap presses the first control whose rect holds it.
    public static class GUI
    {
        internal static Vector2? tap;

        public static bool Button(Rect position, Texture image)
        {
            if (!(tap is Vector2 p) || p.x < position.x || p.y < position.y || p.x >= position.x + position.width || p.y >= position.y + position.height) return false;
            tap = null;
            return true;
        }
    }

    public static class GUILayout
    {
        // One line of the default skin's button.
        const float LineHeight = 21f;

        // The cells in one row at the top, stretched across the screen's width.
        public static int Toolbar(int selected, string[] texts)
        {
            float width = (float)Screen.width / texts.Length;
            for (int i = 0; i < texts.Length; i++) if (GUI.Button(new Rect(i * width, 0f, width, LineHeight), null)) selected = i;
            return selected;
        }
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
