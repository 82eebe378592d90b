// Stand-in for the game engine's player loop (not the engine itself): the scene objects, the fixed
// frame step, messages found by name, coroutines, InvokeRepeating, destroys and scene loads. The
// player program drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static double time;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by the scripts, logged and passed over as the engine does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static Action<string> Log = Console.Error.WriteLine;

        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public double wake; public int frame; }
        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

        public static int FrameCount { get; private set; }

        /// <summary>Scene objects that are active and not prefab templates.</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        static List<MonoBehaviour> Scripts() =>
            Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static bool Alive(Component c) => c && c.gameObject.activeInHierarchy;

        /// <summary>Makes a built object and its children a prefab template: taken out of the scene, so never
        /// found, updated or touched.</summary>
        public static GameObject Template(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Template(child.gameObject);
            return go;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a script's message or method by name; an exception is logged, not thrown.</summary>
        public static bool Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return true;
        }

        public static void SendToAll(string name, params object[] args)
        {
            foreach (MonoBehaviour b in Scripts()) Send(b, name, args);
        }

        static readonly HashSet<string> logged = new HashSet<string>();

        /// <summary>Logs a script's exception, each distinct one once a scene.</summary>
        static void Fail(Exception e)
        {
            Errors.Add(e);
            var frame = new System.Diagnostics.StackTrace(e, true).GetFrames().FirstOrDefault(f => f.GetMethod()?.DeclaringType?.Assembly != typeof(Engine).Assembly);
            MethodBase m = frame?.GetMethod();
            string text = $"exception: {e.GetType().Name}: {e.Message}" +
                (m == null ? "" : $" at {m.DeclaringType?.Name}.{m.Name} ({System.IO.Path.GetFileName(frame.GetFileName())}:{frame.GetFileLineNumber()})");
            // Every exception still goes into Errors, but a repeated message text is written to
            // Log only once until LoadPending clears the set, whereas Unity logs each exception it
            // catches.
            if (logged.Add(text)) Log(text);
        }

        /// <summary>Runs a coroutine up to its next yield; false when it has finished.</summary>
        internal static bool Advance(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return false;
            }
            catch (Exception e) { Fail(e); return false; }
            r.frame = FrameCount;
            // Only WaitForSeconds delays a coroutine; any other yielded value, a Coroutine
            // included, resumes it on the next frame, unlike Unity, which waits for a yielded
            // Coroutine to finish.
            r.wake = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        /// <summary>One frame: Start, Update, coroutines, InvokeRepeating, physics, OnGUI, destroys, scene load.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            // Frame sends no Awake, OnEnable or LateUpdate, all of which Unity calls.
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in scripts.Where(b => b.started && Alive(b))) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!Alive(r.owner)) routines.Remove(r);
                else if (r.frame < FrameCount && r.wake <= time + 1e-6 && !Advance(r)) routines.Remove(r);
            }
            foreach (Repeat r in invokes.ToList())
            {
                if (!r.owner) invokes.Remove(r);
                else if (Alive(r.owner) && r.next <= time + 1e-6)
                {
                    r.next += r.rate;
                    Send(r.owner, r.method);
                }
            }
            // Physics steps once per frame by that frame's deltaTime, after Update and the
            // coroutines, unlike Unity, which runs it in fixed steps before Update.
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in Scripts()) Send(b, "OnGUI");
            GUI.pressed = null;
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            LoadPending();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
        }

        static void Remove(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                g.transform.parent = null;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        /// <summary>Builds a scene asked for by LoadScene: every scene object is dropped first.</summary>
        public static bool LoadPending()
        {
            if (pendingScene == null) return false;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToList()) Remove(g);
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            logged.Clear();
            Physics2D.Reset();
            if (!scenes.TryGetValue(name, out Action build))
            {
                Log($"no scene named {name}");
                return false;
            }
            SceneManagement.SceneManager.active = name;
            build();
            return true;
        }
    }
}
