// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, yields, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in plain C#: destruction only marks objects, so the bool and
    /// == operators treat them as null, each GameObject keeps its components in a list with its
    /// Transform first, and lifecycle messages, coroutines and Invoke calls are handed to Player,
    /// which runs them frame by frame.
    /// </summary>
    public class Object
    {
        string mName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : mName; }
            set { if (this is Component c) c.gameObject.name = value; else mName = value; }
        }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Player.Clone(original, parent); }

        // Takes effect at the end of the frame: OnDisable and OnDestroy run then.
        public static void Destroy(Object obj)
        {
            if (!obj || Player.destroyQueue.Contains(obj)) return;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            Player.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.transform.root.gameObject.scene = Player.Kept;
        }

        public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>()
        {
            return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        internal bool self = true;
        Transform tr;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene = Player.loading ?? SceneManagement.SceneManager.active;
            Player.objects.Add(this);
            tr = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(tr);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public bool activeInHierarchy { get { return self && !destroyed && (tr.p == null || tr.p.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Player.ActiveChanged(this, !was);
        }

        void Attach(Component c) { c.go = this; components.Add(c); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) return ToRect();
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) Player.Created(b);
            return c;
        }

        // Adding a RectTransform replaces the plain Transform in place, as in Unity.
        RectTransform ToRect()
        {
            if (tr is RectTransform rt) return rt;
            var r = new RectTransform { go = this, lp = tr.lp, lr = tr.lr, ls = tr.ls, p = tr.p };
            r.children.AddRange(tr.children);
            foreach (var c in r.children) c.p = r;
            if (tr.p != null) tr.p.children[tr.p.children.IndexOf(tr)] = r;
            tr.destroyed = true;
            components[0] = tr = r;
            return r;
        }

        internal Component Raw(Type type) { var c = (Component)Activator.CreateInstance(type, true); Attach(c); return c; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        IEnumerable<GameObject> Tree()
        {
            if (!activeInHierarchy) yield break;
            yield return this;
            foreach (var t in tr.children.ToArray())
                foreach (var g in t.gameObject.Tree()) yield return g;
        }

        public T[] GetComponentsInChildren<T>() { return Tree().SelectMany(g => g.components).OfType<T>().ToArray(); }

        // "a/b/c" names an object by its last names up the tree; a leading '/' asks for a root. Active objects only.
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in Player.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                var t = g.tr;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) if (i > 0) t = t.p;
                if (i < 0 && (!name.StartsWith("/") || t.p == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.p)
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components) if (c is T x) return x;
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour b) Player.EnabledChanged(b);
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && !destroyed && go.activeInHierarchy; } }
    }

    // Messages (Awake, Start, Update...) are found by reflection, so this class declares none.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled, deferred;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Player.routines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in Player.routines) if (c.owner == this) c.done = true; }

        // Calls a parameterless method of this object (any access, inherited too) after time seconds.
        public void Invoke(string methodName, float time)
        {
            var m = Player.Method(GetType(), methodName, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else Player.invokes.Add(new Player.Call { owner = this, method = m, due = Time.now + time });
        }

        public void CancelInvoke() { Player.invokes.RemoveAll(i => i.owner == this); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            Player.Send(o, "Awake");
            Player.Send(o, "OnEnable");
            return o;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int frame;
        double until;
        Coroutine waitFor;

        internal bool Ready { get { return waitFor != null ? waitFor.done : Time.frame >= frame && Time.now >= until - 1e-6; } }

        // Runs the body up to its next yield. null, 0 or any other value waits one frame; a nested
        // IEnumerator runs inside this one; a Coroutine is waited for.
        internal void Resume()
        {
            waitFor = null;
            until = 0;
            while (!done && stack.Count > 0)
            {
                var e = stack.Peek();
                try
                {
                    if (!e.MoveNext()) { stack.Pop(); continue; }
                }
                catch (Exception x)
                {
                    Debug.LogException(x);
                    break;
                }
                switch (e.Current)
                {
                    case IEnumerator n: stack.Push(n); continue;
                    case Coroutine c: if (c.done) continue; waitFor = c; return;
                    case WaitForSeconds w: until = Time.now + w.seconds; break;
                }
                frame = Time.frame + 1;
                return;
            }
            done = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
