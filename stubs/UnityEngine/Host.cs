// Stand-in for Unity's engine (UnityEngine): the host side (Host) for the example and the tests, and the engine loop behind it. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> levels = new List<string>();
        public static List<string> log = new List<string>();
        public static bool echo;
        public static bool quit;

        // Back to a blank engine. Host.echo is the host's setting and stays.
        public static void Reset()
        {
            foreach (var g in Engine.objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            Engine.objects.Clear(); Engine.comps.Clear(); Engine.doomed.Clear(); Engine.invokes.Clear(); Engine.routines.Clear();
            Engine.building = false;
            Engine.frame = 0;
            Resources.assets.Clear();
            PlayerPrefs.prefs.Clear();
            Time.now = 0; Time.deltaTime = 1f / 60f; Time.timeScale = 1;
            Input.Clear();
            Application.Clear();
            Screen.width = 1024; Screen.height = 768; Screen.showCursor = true; Screen.orientation = ScreenOrientation.LandscapeLeft;
            QualitySettings.currentLevel = QualityLevel.Good; QualitySettings.antiAliasing = 0;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Random.rng = new System.Random(0);
            levels.Clear();
            log.Clear();
            quit = false;
        }

        // As a scene load: objects made in build get their fields set before Awake, which runs at the end.
        public static void LoadScene(string name, Action build)
        {
            Engine.EndScene();
            Application.pendingLevel = null;
            Application.loadedLevelName = name;
            Application.loadedLevel = Math.Max(0, levels.IndexOf(name));
            Engine.building = true;
            try { if (build != null) build(); }
            finally { Engine.building = false; }
            // Scripts get Awake only; Unity would also send OnEnable after each Awake.
            foreach (var b in Engine.Behaviours(false)) if (Engine.Alive(b, false)) Engine.Awake(b);
        }

        // An asset GameObject, not in the scene: it gets no messages and Find does not see it.
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            g.inScene = false;
            return g;
        }

        public static void AddResource(string path, Object asset) { Resources.assets[path] = asset; }

        public static void Step(float dt = 1f / 60f)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Engine.frame++;
            // Start chains deeper than eight passes wait for the next Step; Unity has no such
            // limit.
            for (int pass = 0, any = 1; any > 0 && pass < 8; pass++) // Start for scripts made during Start too
            {
                any = 0;
                foreach (var b in Engine.Behaviours(true))
                {
                    if (b.started || !b.awoken || !Engine.Alive(b, true)) continue;
                    b.started = true;
                    any++;
                    Engine.Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per Step whatever dt is; Unity runs it at its fixed
            // timestep, so zero or several times in a frame.
            Engine.Each("FixedUpdate");
            Engine.Each("Update");
            Engine.RunTimers();
            Engine.Each("LateUpdate");
            // OnGUI gets one call per frame; Unity calls it once for each GUI event, so several
            // times a frame.
            Engine.Each("OnGUI");
            Engine.RunDestroys();
            if (Application.pendingLevel != null)
            {
                Engine.EndScene();
                Application.loadedLevelName = Application.pendingLevel;
                Application.loadedLevel = Application.pendingIndex;
                Application.pendingLevel = null;
            }
            Input.mouseWasHeld = Input.mouseHeld;
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (int n = (int)Math.Ceiling(seconds / dt - 1e-4); n > 0; n--) Step(dt);
        }

        public static void SetMouse(Vector2 position, bool leftHeld)
        {
            Input.mouse = new Vector3(position.x, position.y, 0);
            Input.mouseHeld = leftHeld;
            if (leftHeld && !Input.mouseWasHeld) Input.pressedAt = Input.mouse;
        }
        public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }
        public static Vector3 acceleration { set { Input.tilt = value; } }
        public static DeviceOrientation deviceOrientation { set { Input.orientation = value; } }

        public static void Pause(bool paused)
        {
            foreach (var b in Engine.Behaviours(false)) Engine.TryCall(b, "OnApplicationPause", true, paused);
        }

        internal static void Write(string line)
        {
            log.Add(line);
            if (echo) Console.WriteLine(line);
        }
    }

    // The engine's state and loop: the scene's objects, messages, Invoke, coroutines and Destroy.
    static class Engine
    {
        internal sealed class Timer
        {
            internal readonly Object target;
            internal readonly string name;
            internal readonly double due;
            internal Timer(Object target, string name, double due) { this.target = target; this.name = name; this.due = due; }
        }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal Coroutine handle;
            internal double wake;
            internal int frame;
        }

        const double Epsilon = 1e-5;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Timer> doomed = new List<Timer>(), invokes = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // The scene's live scripts on active objects (enabled ones only, if asked), in creation order.
        internal static MonoBehaviour[] Behaviours(bool enabledOnly)
        {
            return comps.OfType<MonoBehaviour>().Where(b => Alive(b, enabledOnly)).ToArray();
        }

        internal static bool Alive(MonoBehaviour b, bool enabledOnly)
        {
            return !b.destroyed && b.go.inScene && b.go.activeSelf && (b.on || !enabledOnly);
        }

        internal static void Each(string message)
        {
            foreach (var b in Behaviours(true)) if (b.started && Alive(b, true)) Call(b, message);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        // The method a message calls: on the most derived script type that declares a fitting one, public or not.
        // With an argument, a one-parameter method that accepts it comes first, else a parameterless one.
        static MethodInfo Find(Type type, string name, bool hasArg, object arg)
        {
            var key = Tuple.Create(type, name, hasArg ? (arg == null ? typeof(void) : arg.GetType()) : null);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
                if (hasArg)
                    found = all.FirstOrDefault(m =>
                    {
                        var ps = m.GetParameters();
                        if (ps.Length != 1) return false;
                        var p = ps[0].ParameterType;
                        return arg == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(arg);
                    });
                if (found == null) found = all.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[key] = found;
        }

        // Calls a message; an exception in the script is logged as an error and the engine goes on, as Unity does.
        internal static bool TryCall(MonoBehaviour b, string name, bool hasArg, object arg, out object result)
        {
            result = null;
            var m = Find(b.GetType(), name, hasArg, arg);
            if (m == null) return false;
            try { result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + b.GetType().Name + "." + name + ")\n" + e.StackTrace); }
            return true;
        }

        internal static bool TryCall(MonoBehaviour b, string name, bool hasArg, object arg) { object r; return TryCall(b, name, hasArg, arg, out r); }

        internal static object Call(MonoBehaviour b, string name) { object r; TryCall(b, name, false, null, out r); return r; }

        // SendMessage: every script on the object (disabled ones too), and with upwards the parents' as well.
        internal static void Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options, bool upwards)
        {
            bool received = false;
            for (var t = go.transform; t != null; t = upwards ? t.parent : null)
                foreach (var c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) received |= TryCall((MonoBehaviour)c, name, hasArg, arg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Engine).Assembly && !a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")) continue;
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                found = all.FirstOrDefault(t => t != null && t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t));
                if (found != null) return types[name] = found;
            }
            return null;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, handle = new Coroutine() };
            if (Advance(r)) routines.Add(r);
            return r.handle;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
        static bool Advance(Routine r)
        {
            try
            {
                if (r.body.MoveNext())
                {
                    var y = r.body.Current;
                    r.frame = frame + 1;
                    // Any yield other than WaitForSeconds, a Coroutine from StartCoroutine
                    // included, waits one frame; Unity would wait for that nested coroutine to
                    // finish.
                    r.wake = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : 0;
                    return true;
                }
            }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (in a coroutine of " + r.owner.GetType().Name + ")\n" + e.StackTrace); }
            return false;
        }

        // Due Invokes (by due time), then coroutines. A coroutine ends with its script or when its object is inactive.
        internal static void RunTimers()
        {
            foreach (var i in invokes.Where(i => i.due <= Time.now + Epsilon).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Call((MonoBehaviour)i.target, i.name);
            }
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.go.activeSelf) { routines.Remove(r); continue; }
                if (frame < r.frame || Time.now + Epsilon < r.wake) continue;
                if (!Advance(r)) routines.Remove(r);
            }
        }

        internal static void RunDestroys()
        {
            foreach (var d in doomed.Where(d => d.due <= Time.now + Epsilon).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
        }

        // Ends the scene's objects, except those kept by DontDestroyOnLoad (with their children).
        internal static void EndScene()
        {
            foreach (var g in objects.ToArray())
                if (g.inScene && !g.destroyed && g.transform.parent == null && !g.keep) Kill(g);
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            var c = o as Component;
            if (g != null)
            {
                foreach (var k in g.transform.kids.ToArray()) Kill(k.go);
                foreach (var x in g.components.ToArray()) if (!(x is Transform)) Kill(x);
                g.transform.Link(null);
                g.components.Clear();
                comps.Remove(g.transform);
                objects.Remove(g);
                g.transform.destroyed = g.destroyed = true;
            }
            else if (c != null)
            {
                if (c is Transform) return; // a Transform goes only with its GameObject
                var b = c as MonoBehaviour;
                // Only OnDisable is sent; Unity would also send OnDestroy to the destroyed script.
                if (b != null && b.awoken && b.on && c.go.activeSelf && c.go.inScene) Call(b, "OnDisable");
                c.go.components.Remove(c);
                comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
    }
}
