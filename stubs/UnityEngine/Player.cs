// Stand-in for the Unity player loop and scene loading: the frame driver (Player, not Unity API) and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal const string Kept = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<GameObject, PointerEventData> presses = new Dictionary<GameObject, PointerEventData>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int suppress;
        internal static string loading;

        internal sealed class Call
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
        }

        public static IEnumerable<GameObject> roots { get { return objects.Where(g => !g.destroyed && g.transform.p == null).ToArray(); } }

        // One frame of 1/30 s: time, scene loads, Starts, Updates, coroutines, Invokes, tweens, then end-of-frame destroys.
        public static void Step()
        {
            // Frames always advance by the same fixed step whatever the wall-clock time, unlike
            // Unity, where deltaTime follows the real length of each frame.
            Time.frame++;
            Input.down.UnionWith(Input.next);
            Input.next.Clear();
            FlushDestroys();
            SceneManager.RunPending();
            for (int i = 0; i < starts.Count;)
            {
                var b = starts[i];
                if (b.destroyed) starts.RemoveAt(i);
                else if (b.awoken && b.isActiveAndEnabled) { starts.RemoveAt(i); b.started = true; Send(b, "Start"); }
                else i++;
            }
            foreach (var b in behaviours.ToArray()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Resume();
            }
            routines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.now + 1e-6 || !invokes.Remove(i) || !i.owner) continue;
                Invoke(i.owner, i.method);
            }
            try { DG.Tweening.TweenRunner.Update(Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); }
            FlushDestroys();
            Input.down.Clear();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30 - 1e-3); n > 0; n--) Step();
        }

        // Destroys every object and clears the static state of all stand-ins.
        public static void Reset()
        {
            foreach (var g in roots) DestroyNow(g);
            FlushDestroys();
            objects.Clear(); behaviours.Clear(); starts.Clear(); deferred.Clear(); routines.Clear(); invokes.Clear();
            destroyQueue.Clear(); presses.Clear();
            suppress = 0;
            loading = null;
            SceneManager.builders.Clear();
            SceneManager.pending.Clear();
            SceneManager.active = "";
            Time.frame = 0;
            Input.down.Clear();
            Input.next.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Random.InitState(0);
            Application.Reset();
            PlayerPrefs.Forget();
            EventSystem.current = null;
            Serialization.assets.Clear();
            DG.Tweening.TweenRunner.Clear();
            strange.extensions.context.impl.StrangeRuntime.Reset();
            ServiceStandIns.Reset();
        }

        public static void PressBack() { Input.next.Add(KeyCode.Escape); }

        public static void Focus(bool focus)
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnApplicationFocus", focus);
        }

        // Pointer events go to the components of the object itself. A release after a press on the
        // same object is also a click, as in Unity. The press is at the object's screen point.
        public static void Click(GameObject target)
        {
            PointerDown(target);
            PointerUp(target);
        }

        public static void PointerDown(GameObject target)
        {
            var d = presses[target] = Press(target);
            ExecuteEvents.Execute(target, d, ExecuteEvents.pointerDownHandler);
        }

        public static void PointerUp(GameObject target)
        {
            bool pressed = presses.Remove(target, out var d);
            // A release with no recorded press still sends pointer-up here, though no click; in
            // Unity pointer-up goes only to the object that received the press.
            ExecuteEvents.Execute(target, d ?? Press(target), ExecuteEvents.pointerUpHandler);
            if (pressed) ExecuteEvents.Execute(target, d, ExecuteEvents.pointerClickHandler);
        }

        // UI objects (RectTransform) are taken to be laid out in screen pixels; others go through Camera.main.
        static PointerEventData Press(GameObject g)
        {
            var p = g.transform.position;
            var cam = Camera.main;
            return new PointerEventData(EventSystem.current) { pressPosition = g.transform is RectTransform || !cam ? (Vector2)p : cam.WorldToScreenPoint(p) };
        }

        // Most-derived declaration of a method, private included, below MonoBehaviour/ScriptableObject.
        internal static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
            return methods[key] = m;
        }

        internal static void Send(object target, string message, params object[] args)
        {
            var m = Method(target.GetType(), message, args.Length);
            if (m != null) Invoke(target, m, args);
        }

        static void Invoke(object target, MethodInfo m, params object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Created(MonoBehaviour b)
        {
            behaviours.Add(b);
            starts.Add(b);
            if (suppress > 0) { b.deferred = true; deferred.Add(b); }
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Tell(b, true);
        }

        // Sends OnEnable or OnDisable when that changes what the behaviour was last told.
        static void Tell(MonoBehaviour b, bool on)
        {
            if (b.onEnabled == on) return;
            b.onEnabled = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        // Wakes the deferred behaviours from index 'from' on, in creation order, once nothing suppresses them.
        internal static void Flush(int from)
        {
            while (suppress == 0 && deferred.Count > from)
            {
                var b = deferred[from];
                deferred.RemoveAt(from);
                b.deferred = false;
                if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Wake(b);
            }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Tell(b, b.enabled);
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (!active)
                {
                    Tell(b, false);
                    b.StopAllCoroutines();
                }
                else if (!b.awoken) { if (!b.deferred) Wake(b); }
                else if (b.enabled) Tell(b, true);
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.self) ActiveChanged(t.gameObject, active);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) ActiveChanged(g, false);
                var t = g.transform;
                Destroyed(g);
                t.p?.children.Remove(t);
                t.p = null;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Tell(b, false);
                    Ended(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Destroyed(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) Ended(b);
            foreach (var t in g.transform.children.ToArray()) Destroyed(t.gameObject);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
        }

        static void Ended(MonoBehaviour b)
        {
            if (b.awoken) Send(b, "OnDestroy");
            b.StopAllCoroutines();
            b.CancelInvoke();
        }

        // Instantiate: copies the hierarchy, its components' serialized fields (references into the copied
        // hierarchy re-pointed to the copy), then wakes the copy before returning.
        internal static Object Clone(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (!(original is GameObject) && !(original is Component))
            {
                var o = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialization.Copy(original, o, map);
                o.name = original.name + "(Clone)";
                return o;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            int from = deferred.Count;
            suppress++;
            try
            {
                var root = Copy(src, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in map.ToArray())
                {
                    if (!(pair.Key is Component c)) continue;
                    Serialization.Copy(c, pair.Value, map);
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
                if (parent) root.transform.Attach(parent);
                else if (src.transform.p != null)
                {
                    root.transform.position = src.transform.position;
                    root.transform.rotation = src.transform.rotation;
                }
            }
            finally { suppress--; }
            Flush(from);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.self = src.self;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1))
            {
                var n = g.Raw(c.GetType());
                map[c] = n;
                if (n is MonoBehaviour b) Created(b);
            }
            foreach (var t in src.transform.children) Copy(t.gameObject, map).transform.Attach(g.transform);
            return g;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Only the name is kept; Unity's Scene also reports a build index, a path and a load state.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<(string, LoadSceneMode)> pending = new List<(string, LoadSceneMode)>();
        internal static string active = "";

        // Not Unity API: the host registers the code that builds each scene's objects.
        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (builders.ContainsKey(sceneName)) pending.Add((sceneName, mode));
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Runs at the start of a frame. Awake/OnEnable of what a builder creates wait until it returns.
        internal static void RunPending()
        {
            var list = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode) in list)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var g in Player.roots) if (g.scene != Player.Kept) Player.DestroyNow(g);
                    active = name;
                }
                int from = Player.deferred.Count;
                Player.loading = name;
                Player.suppress++;
                try { builders[name](); }
                finally
                {
                    Player.suppress--;
                    Player.loading = null;
                }
                Player.Flush(from);
            }
        }
    }
}
