// Stand-in for the Unity engine: the host's side — scene bracket, frame loop, input feeding, output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();      // scene objects and prefabs, in creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static bool loadingScene;

        internal sealed class PendingInvoke
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly double due;
            public PendingInvoke(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        public static TextWriter Output { get; set; } = Console.Out;
        public static void Print(string line) => Output?.WriteLine(line);
        public static bool QuitRequested { get; set; }
        public static string PlayerPrefsPath { get => PlayerPrefs.Path; set => PlayerPrefs.Path = value; }

        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.isAsset && !g.destroyed).ToArray();

        // Destroys everything at once and puts time, input and screen back to their start.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform._parent == null) DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            loadingScene = false;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            GUI.skin = null;
            QuitRequested = false;
            SetScreen(Screen.DefaultWidth, Screen.DefaultHeight);
        }

        // Components added between BeginScene and EndScene wake only at EndScene.
        public static void BeginScene() => loadingScene = true;
        public static void EndScene() { loadingScene = false; AwakePending(); }

        // Takes a hierarchy out of the scene: an asset to instantiate from.
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject g in root.Subtree(true)) g.isAsset = true;
            return root;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void MouseMove(float x, float y) => Input.FeedMove(x, y);
        public static void MouseDown(int button) => Input.FeedButton(button, true);
        public static void MouseUp(int button) => Input.FeedButton(button, false);
        public static void KeyDown(KeyCode key) => Input.FeedKey(key);
        public static void TypeText(string text) => Input.FeedText(text ?? "");

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        // One frame of 1/60 s: starts, fixed steps with physics, Update, invokes, coroutines,
        // LateUpdate, OnGUI, then the destroys that are due.
        public static void Frame()
        {
            Time.frameCount++;
            Input.BeginFrame();
            double target = Time.timeD + FrameTime * (double)Time.timeScale;
            Time.timeD = target;
            // Every frame advances time by exactly 1/60 s times timeScale. In Unity, deltaTime is
            // the measured frame time.
            Time.delta = FrameTime * Time.timeScale;
            RunStarts();

            float step = Time.fixedDeltaTime;
            while (step > 0f && Time.fixedTimeD + step <= target + 1e-9)
            {
                Time.fixedTimeD += step;
                Time.timeD = Time.fixedTimeD;
                Time.delta = step;
                Each("FixedUpdate");
                Physics.Step(step);
            }
            Time.timeD = target;
            Time.delta = FrameTime * Time.timeScale;

            Each("Update");
            RunInvokes();
            RunCoroutines();
            Each("LateUpdate");
            // OnGUI is called once per frame here. Unity calls it at least for the layout and
            // repaint events, and again for each input event.
            Each("OnGUI");
            RunDestroys();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b._go != null && !b._go.isAsset && b._go.activeInHierarchy;

        internal static void AwakePending()
        {
            if (loadingScene) return;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.awoken || !Live(b)) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.awoken || b.started || !b.enabled || !Live(b)) continue;
                    b.started = any = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabled && Live(b)) Call(b, method);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.due > Time.timeD + 1e-9 || !Live(i.owner)) continue;
                if (invokes.Remove(i)) Call(i.owner, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            c.Step();
            if (!c.done) coroutines.Add(c);
            return c;
        }

        // Coroutines of destroyed or deactivated objects stop.
        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Live(c.owner)) { c.done = true; continue; }
                if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!Object.IsDead(obj)) destroys.Add((obj, Time.timeD + delay));
        }

        static void RunDestroys()
        {
            while (true)
            {
                var due = destroys.Where(d => d.due <= Time.timeD + 1e-9).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        // A game object goes with its children; a component goes alone.
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsDead(obj)) return;
            if (obj is GameObject root)
            {
                List<GameObject> all = root.Subtree(true).ToList();
                foreach (GameObject g in all)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                        if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
                root.transform._parent?.children.Remove(root.transform);
                root.transform._parent = null;
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Print("error: a Transform cannot be destroyed"); return; }
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                c._go?.components.Remove(c);
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            else obj.destroyed = true;
        }

        // Collision and trigger messages reach every script of the object, enabled or not.
        internal static void SendEvent(GameObject g, string method, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (b.awoken && !b.destroyed) Call(b, method, arg, true);
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method of that name on the most derived type that declares one; with an argument,
        // a one-parameter method is preferred and a parameterless one accepted.
        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                found = named.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0))
                     ?? (withArg ? named.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
            }
            methods[(type, name, withArg)] = found;
            return found;
        }

        // Calls a script method by name; an exception is printed and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = FindMethod(b.GetType(), name, withArg);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, b.GetType().Name + "." + name); }
            catch (ArgumentException e) { Report(e, b.GetType().Name + "." + name); }
            return null;
        }

        internal static void Report(Exception e, string where)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Print("exception: " + e.GetType().Name + " in " + where + ": " + e.Message + (at != "" ? " (" + at + ")" : ""));
        }
    }
}
