// Stand-in for the Unity engine: input as the host feeds it (mouse, keys, typed text).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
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
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly List<KeyCode> releaseNext = new List<KeyCode>();
        static string text = "";

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int b) => b >= 0 && b < 3 && held[b];
        public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && down[b];
        public static bool GetMouseButtonUp(int b) => b >= 0 && b < 3 && up[b];
        public static bool GetKey(KeyCode k) => keysDown.Contains(k);
        public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
        public static bool GetKeyUp(KeyCode k) => keysUp.Contains(k);
        public static bool anyKeyDown => keysDown.Count > 0 || down[0] || down[1] || down[2];
        public static string inputString => text;
        public static Touch[] touches => Array.Empty<Touch>();
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public static bool multiTouchEnabled { get; set; }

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
            keysUp.Clear();
            foreach (KeyCode k in releaseNext) keysUp.Add(k);
            releaseNext.Clear();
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
                    case Kind.Key: pressed.Add(e.key); keysDown.Add(e.key); releaseNext.Add(e.key); break;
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
            keysUp.Clear();
            releaseNext.Clear();
            text = "";
        }
    }
}
