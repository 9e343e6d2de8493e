// Stand-in for the engine's player loop (UnityEngine): the object registry and lifecycle, message
// dispatch by reflection, coroutines, Invoke, Instantiate's serializer-like clone, Destroy at the
// end of a frame, scene loading, and EngineLoop, the small non-engine class through which a host
// registers scenes, loads one, steps frames and sets input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 0.02f;
        static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> sNames = new Dictionary<int, string>();
        internal static string sPendingLoad;
        public static bool QuitRequested;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            sBuilders[name] = build;
            if (buildIndex >= 0) sNames[buildIndex] = name;
        }
        internal static string SceneName(int index) { string n; return sNames.TryGetValue(index, out n) ? n : null; }

        // Loads a scene at once: every root object not kept by DontDestroyOnLoad is destroyed, the
        // builder runs with Awake held back, then Awake and OnEnable run in creation order.
        public static void LoadScene(string name)
        {
            Action build;
            if (!sBuilders.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (GameObject go in World.Objects.ToArray())
                if (!go.mDestroyed && go.transform.parent == null && !go.mKeep) World.DestroyNow(go);
            sPendingLoad = null;
            World.Holding = true;
            try { build(); }
            finally { World.Holding = false; }
            World.WakeAll();
        }

        public static void Step()
        {
            Input.BeginFrame();
            // Each frame advances game time by exactly FrameTime scaled by timeScale, not by
            // measured real time as in Unity.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            World.RunStarts();
            if (Time.timeScale > 0)
            {
                World.CallAll("FixedUpdate");
                // One physics step runs per frame, its length scaled by timeScale; Unity keeps
                // each fixed step at fixedDeltaTime and runs a varying number of steps per frame.
                Physics.Step(FrameTime * Time.timeScale);
                Coroutines.Resume(Coroutines.Phase.Fixed);
            }
            World.CallAll("Update");
            World.EngineUpdates();
            Invokes.Run();
            Coroutines.Resume(Coroutines.Phase.Update);
            World.CallAll("LateUpdate");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            World.RunDestroys();
            if (sPendingLoad != null) { string n = sPendingLoad; sPendingLoad = null; LoadScene(n); }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void SetMouse(Vector3 position, bool held) { Input.sNextMouse = position; Input.sNextHeld = held; }
        public static void PressKey(KeyCode key) { Input.sNextKeys.Add(key); }
    }

    internal static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static bool Holding;
        static readonly List<Component> sStartQueue = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        static int sOrder;

        internal static void Register(GameObject go) { go.mOrder = sOrder++; Objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            Components.Add(c);
            if (!Holding && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.mDestroyed) return;
            if (!mb.mAwoken) { mb.mAwoken = true; Messages.Call(mb, "Awake"); }
            if (mb.enabled && !mb.mDestroyed && mb.gameObject.activeInHierarchy) { CallEnable(mb); QueueStart(mb); }
        }

        internal static void WakeAll()
        {
            foreach (Component c in Components.ToArray())
                if (!c.mDestroyed && c.gameObject.activeInHierarchy && c is MonoBehaviour && !c.mEnabledCalled) Wake(c);
        }

        internal static void CallEnable(MonoBehaviour mb)
        {
            if (mb.mEnabledCalled) return;
            mb.mEnabledCalled = true;
            Messages.Call(mb, "OnEnable");
        }
        internal static void CallDisable(MonoBehaviour mb)
        {
            if (!mb.mEnabledCalled) return;
            mb.mEnabledCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void QueueStart(Component c)
        {
            if (c.mStarted || c.mStartQueued) return;
            c.mStartQueued = true;
            sStartQueue.Add(c);
        }

        internal static void RunStarts()
        {
            while (sStartQueue.Count > 0)
            {
                Component[] batch = sStartQueue.ToArray();
                sStartQueue.Clear();
                foreach (Component c in batch)
                {
                    c.mStartQueued = false;
                    MonoBehaviour mb = (MonoBehaviour)c;
                    if (mb.mDestroyed || mb.mStarted || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.mStarted = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (Holding) return;
            List<GameObject> affected = new List<GameObject>();
            CollectActive(go, affected);
            foreach (GameObject g in affected)
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.mDestroyed) continue;
                    if (active) Wake(mb);
                    else { if (mb.enabled) CallDisable(mb); Coroutines.StopAll(mb); }
                }
        }
        static void CollectActive(GameObject go, List<GameObject> l)
        {
            l.Add(go);
            foreach (Transform t in go.transform.mChildren.ToArray()) if (t.gameObject.mActiveSelf) CollectActive(t.gameObject, l);
        }

        internal static void CallAll(string message)
        {
            foreach (Component c in Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.mStarted || mb.mDestroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                Messages.Call(mb, message);
            }
        }

        internal static void EngineUpdates()
        {
            foreach (Component c in Components.ToArray())
                if (!(c is MonoBehaviour) && !c.mDestroyed && c.gameObject.activeInHierarchy) c.EngineUpdate();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void RunDestroys()
        {
            KeyValuePair<Object, float>[] due = sDestroys.ToArray();
            foreach (KeyValuePair<Object, float> d in due)
            {
                if (d.Value > Time.time + 1e-5f) continue;
                sDestroys.Remove(d);
                if (d.Key) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.mComponents.ToArray()) EndComponent(c, active);
                if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
                go.mDestroyed = true;
                Objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                EndComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.mComponents.Remove(comp);
                return;
            }
            obj.mDestroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (active && mb.enabled) CallDisable(mb);
                if (mb.mAwoken) Messages.Call(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
            c.mDestroyed = true;
            Components.Remove(c);
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> sCache = new Dictionary<string, MethodInfo>();

        // The most derived declaration of a message, public or private, taking argCount parameters
        // (a message that takes one may also be declared with none).
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (sCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= argCount && (found == null || m.GetParameters().Length > found.GetParameters().Length))
                        found = m;
            sCache[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(mb.GetType(), name, hasArg || arg != null ? 1 : 0);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                IEnumerator routine = result as IEnumerator;
                if (routine != null) Coroutines.Start(mb, routine, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    internal static class Coroutines
    {
        internal enum Phase { Update, Fixed, EndOfFrame }
        static readonly List<Coroutine> sAll = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { mOwner = owner, mRoutine = routine, mName = name };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.mDone = true;
                return co;
            }
            sAll.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.mRoutine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.mStopped) { Finish(co); return; }
            object w = co.mRoutine.Current;
            co.mWait = w;
            WaitForSeconds ws = w as WaitForSeconds;
            if (ws != null) co.mResumeAt = Time.time + ws.mSeconds;
            IEnumerator nested = w as IEnumerator;
            if (nested != null && !(w is Coroutine)) co.mWait = Start(co.mOwner, nested, null);
        }

        static void Finish(Coroutine co) { co.mDone = true; sAll.Remove(co); }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.mWait;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Update) return false;
            if (w is WaitForSeconds) return Time.time >= co.mResumeAt - 1e-5f;
            Coroutine c = w as Coroutine;
            if (c != null) return c.mDone;
            return true;
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in sAll.ToArray())
            {
                if (co.mDone) continue;
                if (co.mStopped || !co.mOwner || !co.mOwner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, phase)) Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in sAll.ToArray()) if (co.mOwner == owner && co.mName == name) { co.mStopped = true; Finish(co); }
        }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in sAll.ToArray()) if (co.mOwner == owner && co.mRoutine == routine) { co.mStopped = true; Finish(co); }
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in sAll.ToArray()) if ((object)co.mOwner == owner) { co.mStopped = true; Finish(co); }
        }
    }

    internal static class Invokes
    {
        class Entry { public MonoBehaviour owner; public string name; public float at, repeat; }
        static readonly List<Entry> sAll = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
        {
            sAll.Add(new Entry { owner = owner, name = name, at = Time.time + time, repeat = repeat });
        }
        internal static void Cancel(MonoBehaviour owner, string name)
        {
            sAll.RemoveAll(e => (object)e.owner == owner && (name == null || e.name == name));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return sAll.Exists(e => (object)e.owner == owner && (name == null || e.name == name));
        }
        internal static void Run()
        {
            foreach (Entry e in sAll.ToArray())
            {
                if (!sAll.Contains(e) || Time.time < e.at - 1e-5f) continue;
                if (!e.owner) { sAll.Remove(e); continue; }
                if (e.repeat > 0) e.at += e.repeat; else sAll.Remove(e);
                Messages.Call(e.owner, e.name);
            }
        }
    }

    // Instantiate: clones a GameObject hierarchy the way the engine's serializer does. Every
    // component is constructed again, its serialized fields (public or [SerializeField], not
    // [NonSerialized], not static, no delegates) are copied, references inside the hierarchy are
    // pointed at the clones, and serializable classes, lists and arrays are copied deep.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CreateShell(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            Transform t = clone.transform;
            t.mLocalPosition = position ?? source.transform.position;
            t.mLocalRotation = rotation ?? source.transform.rotation;
            t.mLocalScale = source.transform.lossyScale;
            bool held = World.Holding;
            World.Holding = true;
            if (parent != null) t.SetParent(parent, position == null ? false : true);
            World.Holding = held;
            foreach (KeyValuePair<object, object> kv in map)
                if (kv.Value is Component && !(kv.Value is Transform)) World.Components.Add((Component)kv.Value);
            if (!World.Holding && clone.activeInHierarchy) World.HierarchyActiveChanged(clone, true);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CreateShell(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = go;
            map[source.transform] = go.transform;
            go.layer = source.layer; go.tag = source.tag; go.mActiveSelf = source.mActiveSelf;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.mChildren)
            {
                GameObject cc = CreateShell(child.gameObject, map);
                cc.transform.mParent = go.transform;
                go.transform.mChildren.Add(cc.transform);
            }
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || IsEngineType(t) || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
            Behaviour b = from as Behaviour;
            if (b != null) ((Behaviour)to).SerializedEnabled = b.SerializedEnabled;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null value stays null in the clone; Unity's serializer has no null for a
            // serialized array, list or [Serializable] class field, and gives the clone an empty
            // array or list or a new instance.
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (t.IsArray)
            {
                Array a = (Array)v, c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, c = (IList)Activator.CreateInstance(t);
                foreach (object o in l) c.Add(CopyValue(o, map));
                return c;
            }
            // A struct is copied whole, including its unserialized fields, and references inside
            // it are not pointed at the clones; Unity serializes a [Serializable] struct field by
            // field and remaps its references.
            if (t.IsValueType) return v;
            if (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t))
            {
                object c = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                // Every instance field of such a class is copied, private ones without
                // [SerializeField] included; Unity copies only the fields it serializes, so in
                // Unity's clones those private fields keep their constructor values.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(c, CopyValue(f.GetValue(v), map));
                return c;
            }
            // The serialized field is set to null in the clone; Unity does not serialize a field
            // of a non-serializable class, so its clone keeps the value set by the constructor or
            // field initializer.
            return null;
        }
    }
}
