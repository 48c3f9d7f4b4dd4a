// Stand-in for the Unity engine: input as the host feeds it (mouse, keys, typed text).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // Host events wait here until a frame takes them.
        enum Kind { Move, Down, Up, Key, Text }
        struct Event { public Kind kind; public Vector3 pos; public int button; public KeyCode key; public string text; }
        static readonly List<Event> queue = new List<Event>();

        static Vector3 mouse, lastMouse;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static string text = "";

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int b) => b >= 0 && b < 3 && held[b];
        public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && down[b];
        public static bool GetMouseButtonUp(int b) => b >= 0 && b < 3 && up[b];
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static string inputString => text;
        /// <summary>
        /// No touches are ever reported in this stub, so touchCount stays 0 and touches stays
        /// empty; Unity reports the current touches on touch devices.
        /// </summary>
        public static Touch[] touches => Array.Empty<Touch>();
        public static int touchCount => 0;

        /// <summary>
        /// Any axis other than the two mouse axes gives 0 here, while Unity reads axes such as
        /// Horizontal from its input settings and throws for a name that is not set up.
        /// </summary>
        public static float GetAxis(string axis) => axis switch
        {
            "Mouse X" => (mouse.x - lastMouse.x) * 0.1f,
            "Mouse Y" => (mouse.y - lastMouse.y) * 0.1f,
            _ => 0f,
        };

        static void Feed(Kind kind, Vector3 pos = default, int button = 0, KeyCode key = KeyCode.None, string s = null) =>
            queue.Add(new Event { kind = kind, pos = pos, button = button, key = key, text = s });
        internal static void FeedMove(float x, float y) => Feed(Kind.Move, new Vector3(x, y, 0));
        internal static void FeedButton(int b, bool press) { if (b >= 0 && b < 3) Feed(press ? Kind.Down : Kind.Up, button: b); }
        internal static void FeedKey(KeyCode k) => Feed(Kind.Key, key: k);
        internal static void FeedText(string s) => Feed(Kind.Text, s: s);

        // Takes queued events for this frame. After a mouse button change, later mouse events wait
        // for the next frame, so a press and a release (or a press and a drag) are seen apart;
        // a second press of the same key waits too.
        internal static void BeginFrame()
        {
            lastMouse = mouse;
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
            text = "";

            bool buttonChanged = false;
            var pressed = new HashSet<KeyCode>();
            int taken = 0;
            for (; taken < queue.Count; taken++)
            {
                Event e = queue[taken];
                bool mouseEvent = e.kind == Kind.Move || e.kind == Kind.Down || e.kind == Kind.Up;
                if (mouseEvent && buttonChanged) break;
                if (e.kind == Kind.Key && pressed.Contains(e.key)) break;
                switch (e.kind)
                {
                    case Kind.Move: mouse = e.pos; break;
                    case Kind.Down: held[e.button] = true; down[e.button] = true; buttonChanged = true; break;
                    case Kind.Up: held[e.button] = false; up[e.button] = true; buttonChanged = true; break;
                    case Kind.Key: pressed.Add(e.key); keysDown.Add(e.key); break;
                    case Kind.Text: text += e.text; break;
                }
            }
            queue.RemoveRange(0, taken);
        }

        internal static void Reset()
        {
            queue.Clear();
            mouse = lastMouse = Vector3.zero;
            Array.Clear(held, 0, 3);
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
            text = "";
        }
    }
}
