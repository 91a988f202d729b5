// Stand-in for the Unity player's frame loop: levels, Start/Update, coroutines, physics, deferred Destroy.
// The host (player/Program.cs) registers the levels; tests drive frames through Frame() and Run().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs each frame as a fixed order of steps: advance time, call Start on behaviours not yet
    /// started, call Update, step coroutines, take one physics step, destroy what is due, then load
    /// any requested level. Unlike Unity's player, it sends no Awake, OnEnable, OnDisable,
    /// FixedUpdate or LateUpdate.
    /// </summary>
    public static class Player
    {
        public const float FrameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> levels = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static string pendingLevel;
        public static bool quit { get; internal set; }
        public static string loadedLevel { get; private set; }
        public static Action<string> onLevelLoaded = name => Console.WriteLine("level: " + name);

        public static void RegisterLevel(string name, Action build) { levels[name] = build; }
        internal static void RequestLevel(string name)
        {
            if (levels.ContainsKey(name)) pendingLevel = name;
            else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>Loads a level now: every root object not kept by DontDestroyOnLoad goes, then the level is built.</summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (var go in objects.ToArray())
                if (go.transform.parent is null && !go.keep) DestroyNow(go);
            loadedLevel = name;
            onLevelLoaded(name);
            levels[name]();
        }

        /// <summary>Clears the whole scene and the clock (tests start each from nothing).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent is null) DestroyNow(go);
            destroyQueue.Clear(); pendingLevel = null; quit = false;
            Time.Reset(); Input.Reset();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            var snapshot = behaviours.ToArray();
            foreach (var b in snapshot)
                if (!b.started && b is MonoBehaviour && b.isActiveAndEnabled) { b.started = true; Message(b, "Start"); }
            foreach (var b in snapshot)
                if (b.started && b.isActiveAndEnabled) Message(b, "Update");
            foreach (var b in behaviours.ToArray())
            {
                // Coroutines of an inactive object are only skipped here and resume once it is
                // active again, whereas Unity stops them when the object is deactivated.
                if (!(b is MonoBehaviour mb) || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                foreach (var co in mb.coroutines.ToArray())
                    if (!co.done && Ready(co)) Step(co);
            }
            Physics2D.Step(Time.deltaTime);
            foreach (var pair in destroyQueue.ToArray())
                if (pair.Value <= Time.time) { destroyQueue.Remove(pair); DestroyNow(pair.Key); }
            Input.EndFrame();
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        /// <summary>Runs that many seconds of frames (stops early when the game quits).</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !quit; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds or the time is up; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !quit; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        internal static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time >= co.until - 1e-4f;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }
        static void Finish(Coroutine co) { co.done = true; co.owner.coroutines.Remove(co); }

        internal static void QueueDestroy(Object obj, float when) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, when)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParent(null, false);
                go.destroyed = go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    // Only OnDestroy is sent here; Unity calls OnDisable before OnDestroy on an
                    // enabled behaviour.
                    Message(mb, "OnDestroy");
                }
                if (c is Behaviour b) behaviours.Remove(b);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method by name (non-public and inherited ones too); an IEnumerator result runs as a coroutine.</summary>
        internal static void Message(Behaviour b, string name, object arg = null, bool withArg = false)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                var r = m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static Dictionary<string, Type> types;
        internal static Type FindType(string className)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] ts;
                    try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                    foreach (var t in ts)
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !types.ContainsKey(t.Name)) types[t.Name] = t;
                }
            }
            types.TryGetValue(className, out var type);
            return type;
        }

        internal static bool NeedsRect(Type type) { return typeof(UI.IRectComponent).IsAssignableFrom(type); }
    }
}
