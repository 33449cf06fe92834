// Stand-in for the Unity player loop (frames, messages, scenes), Time, Input and SceneManager; not the real UnityEngine. Engine itself is stand-in-only: the start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        const float Eps = 1e-4f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<Action> nextFrame = new List<Action>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingScene;
        static int suspend;
        static int frameCount;

        public static bool QuitRequested { get; set; }

        public static event Action OnReset;

        class Invocation
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public float due;
            public float rate;
        }

        // One frame: time, NextFrame actions, Invokes, coroutines, Start then Update, then destroys and a pending scene load.
        public static void Frame(float dt = 1f / 30f)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown = pressed;
            pressed = new HashSet<KeyCode>();
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action a in actions)
                Safe(a);
            RunInvokes();
            // Coroutines resume here, before Start and Update. In Unity, coroutines waiting on
            // null or WaitForSeconds resume after all Update calls of the frame.
            RunCoroutines();
            foreach (MonoBehaviour mb in Behaviours().Where(mb => !mb.started && Live(mb)))
            {
                mb.started = true;
                Message(mb, "Start");
            }
            // Only Update is sent each frame. Unity's player loop also sends FixedUpdate and
            // LateUpdate, which this frame never calls.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && Live(mb))
                    Message(mb, "Update");
            }
            keysDown.Clear();
            while (destroyQueue.Count > 0)
            {
                Object[] list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        // Frames of 1/30 s until that much unscaled time has passed (at least one frame).
        public static void Wait(float seconds)
        {
            float passed = 0f;
            do
            {
                Frame();
                passed += 1f / 30f;
            }
            while (passed + Eps < seconds && !QuitRequested);
        }

        public static void NextFrame(Action a) => nextFrame.Add(a);

        public static void PressKey(KeyCode key) => pressed.Add(key);

        // A tap as the EventSystem gives it: pointer down, pointer up, then the Button's onClick.
        public static void Click(GameObject go)
        {
            if (go is null || !go.activeInHierarchy)
                return;
            PointerEventData data = new PointerEventData();
            // Only the clicked object's own components get the events, and onClick is called
            // directly. Unity's EventSystem sends each event to the nearest object up the
            // hierarchy that handles it, and a Button raises onClick from its pointer click
            // handler.
            Component[] all = go.components.Where(c => !(c is Behaviour b) || b.isActiveAndEnabled).ToArray();
            foreach (IPointerDownHandler down in all.OfType<IPointerDownHandler>())
                Safe(() => down.OnPointerDown(data));
            foreach (IPointerUpHandler up in all.OfType<IPointerUpHandler>())
                Safe(() => up.OnPointerUp(data));
            Button button = go.GetComponent<Button>();
            if (!(button is null) && button.isActiveAndEnabled && button.interactable)
                Safe(() => button.onClick.Invoke());
        }

        // One line per active object in hierarchy order: its path, plus its Text's (or InputField's) text in quotes.
        public static List<string> Describe()
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in ActiveObjects())
            {
                string shown = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
                lines.Add(PathOf(go) + (shown == null ? "" : " \"" + shown.Replace("\r", "\\r").Replace("\n", "\\n") + "\""));
            }
            return lines;
        }

        // For tests: destroy every object (OnDisable, OnDestroy), forget all pending work, and put the static settings back.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            roots.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            pressed.Clear();
            keysDown.Clear();
            pendingScene = null;
            suspend = 0;
            frameCount = 0;
            SceneManager.active = "";
            SceneManager.indices.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            QuitRequested = false;
            Social.Active = null;
            AndroidJavaObject.InstalledPackages.Clear();
            AudioListener.volume = 1f;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            SystemInfo.graphicsMemorySize = 1024;
            QualitySettings.level = QualitySettings.DefaultLevel;
            OnReset?.Invoke();
        }

        // ---- objects ----

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                AddActive(root, list);
            return list;
        }

        static void AddActive(GameObject go, List<GameObject> list)
        {
            if (go.destroyed || !go.activeFlag)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                AddActive(child.owner, list);
        }

        static List<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parentTransform;
            return parent is null ? go.name : PathOf(parent.owner) + "/" + go.name;
        }

        static bool Live(MonoBehaviour mb) => mb.live && !Gone(mb);

        // Destroyed, or waiting to be destroyed at the end of the frame.
        static bool Gone(Component c)
        {
            if (c.destroyed || c.pendingDestroy || c.owner is null)
                return true;
            for (Transform t = c.owner.transform; !(t is null); t = t.parentTransform)
            {
                if (t.owner.destroyed || t.owner.pendingDestroy)
                    return true;
            }
            return false;
        }

        // Called after activeSelf or the parent changed: Awake/OnEnable or OnDisable as the hierarchy state changed.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!was && go.activeInHierarchy)
                Activate(go);
            else if (was && !go.activeInHierarchy)
                Deactivate(go);
        }

        // While a scene is being built (suspend > 0) nothing wakes; the load wakes it all afterwards.
        static void Activate(GameObject go)
        {
            if (suspend > 0)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (!c.destroyed)
                    Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy && child.owner.activeFlag)
                    Activate(child.owner);
            }
        }

        internal static void Wake(Component c)
        {
            if (suspend > 0)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
            }
            if (c is Behaviour b && b.enabledFlag && !b.live && !c.destroyed && c.owner.activeInHierarchy)
            {
                b.live = true;
                Message(c, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Disable(c);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.owner.activeFlag)
                    Deactivate(child.owner);
            }
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                Message(c, "OnDisable");
            }
            if (c is MonoBehaviour mb)
                StopCoroutines(mb);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                SendDestroy(go);
                MarkDestroyed(go);
                if (go.transform.parentTransform is null)
                    roots.Remove(go);
                else
                    go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                Disable(c);
                if (c.awoken)
                    Message(c, "OnDestroy");
                c.destroyed = true;
                c.owner?.components.Remove(c);
            }
            else if (!(o is Component))
            {
                o.destroyed = true;
            }
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && !c.destroyed)
                    Message(c, "OnDestroy");
            }
            foreach (Transform child in go.transform.children.ToArray())
                SendDestroy(child.owner);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.owner);
        }

        // ---- scenes ----

        // The old objects are set aside while the start builds the scene (Awake waits until all is built), then go.
        static void LoadNow(string scene)
        {
            List<GameObject> saved = roots.ToList();
            List<GameObject> old = saved.Where(go => !go.keep).ToList();
            roots.RemoveAll(go => !go.keep);
            bool ok = false;
            bool threw = false;
            suspend++;
            try
            {
                ok = SceneManager.Builder != null && SceneManager.Builder(scene);
            }
            catch (Exception e)
            {
                LogException(e);
                threw = true;
            }
            finally
            {
                suspend--;
            }
            if (!ok)
            {
                foreach (GameObject go in roots.Except(saved).ToList())
                    MarkDestroyed(go);
                roots.Clear();
                roots.AddRange(saved);
                if (!threw)
                    Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject go in old)
                DestroyNow(go);
            SceneManager.active = scene;
            if (!SceneManager.indices.ContainsKey(scene))
                SceneManager.indices[scene] = SceneManager.indices.Count;
            foreach (GameObject go in roots.ToArray())
            {
                if (go.activeFlag && !go.destroyed)
                    Activate(go);
            }
            object[] level = { SceneManager.indices[scene] };
            foreach (MonoBehaviour mb in Behaviours())
            {
                MethodInfo m = Method(mb.GetType(), "OnLevelWasLoaded", 1);
                if (m != null && !Gone(mb))
                    Call(mb, m, level);
            }
        }

        // Copies the object with its children and components; serialized fields that point into the copy are pointed at the copy.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject copy;
            suspend++;
            try
            {
                copy = CopyObject(source, null, map, pairs);
                copy.name = source.name + "(Clone)";
                foreach ((Component from, Component to) in pairs)
                    CopyFields(from, to, map);
            }
            finally
            {
                suspend--;
            }
            if (copy.activeInHierarchy)
                Activate(copy);
            return (Object)map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name);
            go.activeFlag = source.activeFlag;
            map[source] = go;
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                Component made = go.AddRaw(c.GetType());
                map[c] = made;
                if (c is Transform t)
                    t.CopyTo((Transform)made);
                else
                    pairs.Add((c, made));
            }
            if (!(parent is null))
                go.transform.Reparent(parent);
            foreach (Transform child in source.transform.children)
                CopyObject(child.owner, go.transform, map, pairs);
            return go;
        }

        // Public and [SerializeField] fields of scripts, and all fields of the engine's own components.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabledFlag = b.enabledFlag;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (value is UnityEvent e)
                return e.Copy(target => map.TryGetValue(target, out object t) ? t : target);
            return value;
        }

        // ---- messages ----

        // Methods of that name with no or one parameter, any visibility, the most derived first.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
            }
            return methodCache[(type, name)] = list.ToArray();
        }

        static MethodInfo Method(Type type, string name, int parameters) => Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);

        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        // As Unity does, an exception in a script is logged and the frame goes on.
        static void LogException(Exception e)
        {
            // The error line holds only the exception type, its message and the first method in
            // its trace. Unity's Debug.LogException logs the exception with its full stack trace.
            MethodBase where = new StackTrace(e).GetFrames().FirstOrDefault()?.GetMethod();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (where == null ? "" : " (at " + where.DeclaringType?.Name + "." + where.Name + ")"));
        }

        // A lifecycle message without arguments; an IEnumerator result (IEnumerator Start) runs as a coroutine.
        internal static void Message(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name, 0);
            if (m != null && Call(c, m, null) is IEnumerator routine && c is MonoBehaviour mb)
                StartCoroutine(mb, routine, true);
        }

        // SendMessage: the named method (any visibility, also inherited) on every component; one argument or none.
        // An IEnumerator result runs as a coroutine, as Unity does.
        internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            int receivers = 0;
            foreach (Component c in go.components.Where(c => !c.destroyed).ToArray())
            {
                MethodInfo[] candidates = Methods(c.GetType(), name);
                MethodInfo m = hasValue
                    ? candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && Accepts(x.GetParameters()[0].ParameterType, value))
                        ?? candidates.FirstOrDefault(x => x.GetParameters().Length == 0)
                    : candidates.FirstOrDefault(x => x.GetParameters().Length == 0)
                        ?? candidates.FirstOrDefault(x => x.GetParameters()[0].HasDefaultValue);
                if (m == null)
                    continue;
                receivers++;
                ParameterInfo[] ps = m.GetParameters();
                if (Call(c, m, ps.Length == 0 ? null : new[] { hasValue ? value : ps[0].DefaultValue }) is IEnumerator routine && c is MonoBehaviour mb)
                    StartCoroutine(mb, routine, true);
            }
            if (receivers == 0 && requireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static bool Accepts(Type parameter, object value) => value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value);

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour target, string name, float delay, float rate)
        {
            MethodInfo m = Method(target.GetType(), name, 0);
            if (m == null)
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
            else
                invokes.Add(new Invocation { target = target, method = m, due = Time.time + delay, rate = rate });
        }

        // Due calls in time order; they run on disabled or inactive components, not on destroyed ones.
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(x => x.due <= Time.time + Eps).OrderBy(x => x.due).ToList())
            {
                if (!invokes.Contains(i))
                    continue;
                if (i.rate > 0f && !Gone(i.target))
                    i.due += i.rate;
                else
                    invokes.Remove(i);
                if (!Gone(i.target))
                    Call(i.target, i.method, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool checkActive)
        {
            if (routine == null)
                return null;
            if (checkActive && (owner.owner is null || !owner.owner.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(co => ReferenceEquals(co.owner, owner)))
                co.done = true;
        }

        // Runs the body to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            object yielded;
            try
            {
                if (co.done || !co.routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
                yielded = co.routine.Current;
            }
            catch (Exception e)
            {
                LogException(e);
                Finish(co);
                return;
            }
            co.frame = frameCount;
            co.wait = yielded is IEnumerator nested ? StartCoroutine(co.owner, nested, false) : yielded;
            if (yielded is WaitForSeconds w)
                co.until = Time.time + w.seconds;
        }

        // A coroutine waiting for this one goes on at once, in the same frame.
        static void Finish(Coroutine co)
        {
            if (co.done)
                return;
            co.done = true;
            foreach (Coroutine waiting in coroutines.ToArray())
            {
                if (ReferenceEquals(waiting.wait, co) && !waiting.done && !Gone(waiting.owner))
                    Step(waiting);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _:
                    return co.frame < frameCount && Time.time + Eps >= co.until;
                case Coroutine other:
                    return other.done;
                case CustomYieldInstruction custom:
                    return co.frame < frameCount && !custom.keepWaiting;
                default:
                    // Every other yielded value, null included, resumes on the next frame. In
                    // Unity, WaitForEndOfFrame resumes at the end of the same frame it was yielded
                    // in.
                    return co.frame < frameCount;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (Gone(co.owner))
                    co.done = true;
                else if (Ready(co))
                    Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Only these five keys exist here. Unity's KeyCode has many more and gives these five the same
    /// numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        // True during the frame after the start pressed the key (Engine.PressKey).
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Set by the start: builds the named scene's objects and returns true, or returns false for a name it does not know.
        public static Func<string, bool> Builder;

        internal static string active = "";
        internal static readonly Dictionary<string, int> indices = new Dictionary<string, int>();

        // The swap happens at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        /// <summary>
        /// Before any scene load, the active scene has an empty name and buildIndex -1. In a
        /// running Unity player, some scene is always active.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { name = active, buildIndex = indices.TryGetValue(active, out int i) ? i : -1 };
    }
}
