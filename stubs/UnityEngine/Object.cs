// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// objects live in one static scene that Player drives frame by frame (not the Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o is null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public int GetInstanceID() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            Player.QueueDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        protected virtual Object CloneObject() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Any object other than a GameObject is only shallow-copied here; Unity's Instantiate
            // of a Component also clones its whole GameObject and returns the copied component.
            if (original is GameObject go) return GameObject.Clone(go);
            var copy = original.CloneObject();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (var go in Player.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (var c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        internal bool asset;
        bool _active = true;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Player.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag is set here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) { _active = value; }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        // uGUI: a Graphic, layout or scroll component needs a RectTransform in place of the Transform
        internal void EnsureRectTransform()
        {
            if (transform is RectTransform) return;
            var old = transform;
            var rt = new RectTransform { gameObject = this };
            old.CopyTo(rt);
            components[components.IndexOf(old)] = rt;
            transform = rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            var type = Player.FindType(className);
            if (type == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
            return AddComponent(type);
        }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) || Player.NeedsRect(type)) EnsureRectTransform();
            if (type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Awake is sent at once even on an inactive object; Unity waits until the object is
            // activated.
            if (c is Behaviour b && !asset) { Player.behaviours.Add(b); Player.Message(b, "Awake"); }
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool inactive) where T : class
        {
            if (!inactive && !go.activeSelf) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list, inactive);
        }
        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; !(t is null); t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) Player.Message(mb, methodName, value, true);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<object, object>();
            var copy = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.name = src.name + "(Clone)";
            // The clone is placed under the original's parent; Unity's Instantiate without a
            // parent argument puts it at the scene root.
            if (!(src.transform.parent is null)) copy.transform.SetParent(src.transform.parent, false);
            foreach (var pair in map.ToArray())
                if (pair.Value is Behaviour b) { Player.behaviours.Add(b); Player.Message(b, "Awake"); }
            return copy;
        }
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            go._active = src._active;
            if (src.transform is RectTransform) go.EnsureRectTransform();
            src.transform.CopyTo(go.transform);
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)c.CloneComponent();
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v != null && map.TryGetValue(v, out var nv)) f.SetValue(c, nv);
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal virtual object CloneComponent() { var c = (Component)MemberwiseClone(); c.CloneFixup(); return c; }
        internal virtual void CloneFixup() { }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; in Unity, enabled is a property whose change calls OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
        internal bool started;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float until;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void CloneFixup() { coroutines = new List<Coroutine>(); started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = this, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Player.Step(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Player.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return StartCoroutine(r, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var co in coroutines.Where(c => c.methodName == methodName).ToArray()) { co.done = true; coroutines.Remove(co); }
        }
        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
