// Stand-in for the engine's services and plain components (UnityEngine): Time, Input, Application,
// Screen, Debug, PlayerPrefs (in memory, loaded from and saved to a file when the host asks),
// Animation, Animator, Camera, Light, materials and renderers, audio, particles and legacy GUI
// components. There is no renderer and no audio output: these keep the state that the host prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// These are writable fields that the host sets each frame; in Unity time and deltaTime are
        /// read-only properties that the engine advances itself.
        /// </summary>
        public static float time, deltaTime;
        public static float timeScale = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
        JoystickButton0 = 330,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
        Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14,
        Joystick1Button15,
    }

    public static class Input
    {
        internal static Vector3 sNextMouse, sLastMouse;
        internal static bool sNextHeld, sHeld, sDown, sUp;
        internal static readonly HashSet<KeyCode> sNextKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
        public static bool multiTouchEnabled = true;
        public static Vector3 acceleration = Vector3.zero;
        public static Vector3 mousePosition { get; private set; }

        internal static void BeginFrame()
        {
            sLastMouse = mousePosition;
            mousePosition = sNextMouse;
            sDown = sNextHeld && !sHeld;
            sUp = !sNextHeld && sHeld;
            sHeld = sNextHeld;
            sKeys.Clear();
            sKeys.UnionWith(sNextKeys);
            sNextKeys.Clear();
        }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always report false here, while Unity
        /// reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
        public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
        /// <summary>
        /// A key is present only in the frame the host queued it for, so GetKey and GetKeyDown give
        /// the same answer and a held key cannot be told apart from a fresh press, unlike Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
        public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
        /// <summary>
        /// Every axis reads 0 and every button false, even for names that no input setting defines,
        /// where Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string name) { return 0f; }
        public static bool GetButton(string name) { return false; }
        public static string[] GetJoystickNames() { return new string[0]; }

        // One touch mirrors the mouse: present while the button is held and in the frame it is released.
        public static int touchCount { get { return sHeld || sUp ? 1 : 0; } }
        public static Touch[] touches { get { return touchCount == 1 ? new[] { GetTouch(0) } : new Touch[0]; } }
        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            Vector2 delta = mousePosition - sLastMouse;
            TouchPhase phase = sDown ? TouchPhase.Began : sUp ? TouchPhase.Ended
                : delta.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = mousePosition, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
        }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground;
        public static void LoadLevel(int index) { EngineLoop.sPendingLoad = EngineLoop.SceneName(index); }
        public static void LoadLevel(string name) { EngineLoop.sPendingLoad = name; }
        /// <summary>
        /// Only prints the address and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
        public static void Quit()
        {
            foreach (Component c in World.Components.ToArray())
                if (c is MonoBehaviour && !c.mDestroyed) Messages.Call((MonoBehaviour)c, "OnApplicationQuit");
            EngineLoop.QuitRequested = true;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, whatever window or device size Unity would report.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + at);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static void SetFloat(string key, float value) { sValues[key] = value; }
        public static void SetString(string key, string value) { sValues[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return sValues.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteAll() { sValues.Clear(); }

        // Host side: one line per key, "key<TAB>type<TAB>value", as a device's storage would keep them.
        public static void LoadFrom(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                if (p[1] == "int") SetInt(p[0], int.Parse(p[2], CultureInfo.InvariantCulture));
                else if (p[1] == "float") SetFloat(p[0], float.Parse(p[2], CultureInfo.InvariantCulture));
                else SetString(p[0], p[2]);
            }
        }
        public static void SaveTo(string path)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in sValues)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                    + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    // Assets: plain named objects, blank placeholders.
    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public AnimationEvent[] events = new AnimationEvent[0];
        public AnimationClip() { }
        public AnimationClip(float length) { this.length = length; }
    }
    // Calls functionName on the animated object's scripts when the playing state passes time.
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
    public class Texture : Object
    {
        public int width = 1, height = 1;
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }
    public class Sprite : Object
    {
        public Texture texture;
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public List<string> mFloatNames = new List<string>();
        public List<float> mFloatValues = new List<float>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTexture = source.mainTexture;
            mFloatNames.AddRange(source.mFloatNames); mFloatValues.AddRange(source.mFloatValues);
        }
        public float GetFloat(string n) { int i = mFloatNames.IndexOf(n); return i < 0 ? 0 : mFloatValues[i]; }
        public void SetFloat(string n, float v)
        {
            int i = mFloatNames.IndexOf(n);
            if (i < 0) { mFloatNames.Add(n); mFloatValues.Add(v); } else mFloatValues[i] = v;
        }
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool mOwnMaterial;
        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get
            {
                if (!mOwnMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); mOwnMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; mOwnMaterial = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time = 1f, startWidth = 1f, endWidth;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool mPlaying;
        public bool isPlaying { get { return mPlaying; } }
        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
        public void Pause() { mPlaying = false; }
        public void Clear() { }
    }
    public class MeshParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, time;
        public bool loop;
        [NonSerialized] bool mPlaying;
        [NonSerialized] public AudioClip lastPlayed;
        public bool isPlaying { get { return mPlaying && enabled; } }
        /// <summary>
        /// Play on a disabled source is ignored without the warning Unity logs, and nothing clears
        /// the playing flag when a clip ends, so a non-looping clip reports playing until Stop,
        /// whereas in Unity isPlaying turns false at the clip's end.
        /// </summary>
        public void Play() { if (enabled) { mPlaying = true; lastPlayed = clip; } }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale) { if (enabled) lastPlayed = c; }
        public void Stop() { mPlaying = false; }
        public void Pause() { mPlaying = false; }
    }

    public class Light : Behaviour
    {
        public float shadowStrength = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// The flag is kept, but the projection methods below always project in perspective,
        /// whereas Unity switches to an orthographic projection when it is set.
        /// </summary>
        public bool orthographic;

        // Perspective projection of the engine: screen (0,0) bottom left, z the distance along forward.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = (Screen.height / 2f) / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float z = v.z == 0 ? 1e-5f : v.z;
            return new Vector3(Screen.width / 2f + v.x * f / z, Screen.height / 2f + v.y * f / z, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float f = (Screen.height / 2f) / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 v = new Vector3((s.x - Screen.width / 2f) * s.z / f, (s.y - Screen.height / 2f) * s.z / f, s.z);
            return transform.position + transform.rotation * v;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 p = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return new Ray(transform.position, p - transform.position);
        }
    }

    // Legacy Animation: named clips whose states advance by deltaTime x speed each frame.
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time, speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public List<AnimationState> mStates = new List<AnimationState>();

        public void AddClip(AnimationClip c, string clipName)
        {
            AnimationState s = this[clipName];
            if (s == null) { s = new AnimationState { name = clipName }; mStates.Add(s); }
            s.clip = c; s.wrapMode = c.wrapMode;
            if (clip == null) clip = c;
        }
        public AnimationState this[string clipName]
        {
            get { foreach (AnimationState s in mStates) if (s.name == clipName) return s; return null; }
        }
        public IEnumerator GetEnumerator() { return mStates.ToArray().GetEnumerator(); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string clipName)
        {
            AnimationState s = this[clipName];
            if (s == null) return false;
            foreach (AnimationState o in mStates) o.enabled = false;
            s.enabled = true; s.time = 0;
            return true;
        }
        public void Stop() { foreach (AnimationState s in mStates) { s.enabled = false; s.time = 0; } }
        /// <summary>
        /// Only disables the state and leaves its time as it is; Unity's Stop also rewinds the
        /// animation to its start.
        /// </summary>
        public void Stop(string clipName) { AnimationState s = this[clipName]; if (s != null) s.enabled = false; }
        public bool isPlaying { get { foreach (AnimationState s in mStates) if (s.enabled) return true; return false; } }

        internal override void EngineUpdate()
        {
            if (!enabled) return;
            foreach (AnimationState s in mStates)
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += Time.deltaTime * s.speed;
                foreach (AnimationEvent e in s.clip.events)
                    if (e.time > from && e.time <= s.time)
                        foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Messages.Call(mb, e.functionName);
                if (s.time >= s.length || s.time < 0)
                {
                    WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                    if (m == WrapMode.Loop || m == WrapMode.PingPong) s.time = s.length > 0 ? Mathf.Repeat(s.time, s.length) : 0;
                    else if (m == WrapMode.ClampForever) s.time = s.length;
                    else { s.enabled = false; s.time = 0; }
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        public List<string> mNames = new List<string>();
        public List<float> mValues = new List<float>();
        /// <summary>
        /// Parameters are only recorded by name, and no state machine reads them, unlike Unity's
        /// Animator.
        /// </summary>
        public void SetInteger(string n, int v) { int i = mNames.IndexOf(n); if (i < 0) { mNames.Add(n); mValues.Add(v); } else mValues[i] = v; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
    }
    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public Material material = new Material();
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
