// Stand-in for UnityEngine.Input: keys and mouse set by the host, seen by the game through Unity's API frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        struct Change { public int frame; public KeyCode key; public bool down; }

        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> downNow = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upNow = new HashSet<KeyCode>();
        static readonly List<Change> changes = new List<Change>();
        static int frame;

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool anyKey { get { return held.Count > 0; } }

        // ---- host side ----
        /// <summary>Holds (true) or releases (false) a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { changes.Add(new Change { frame = frame + 1, key = key, down = down }); }

        /// <summary>GetKeyDown the next frame (GetKey during it), GetKeyUp the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            changes.Add(new Change { frame = frame + 1, key = key, down = true });
            changes.Add(new Change { frame = frame + 2, key = key, down = false });
        }

        /// <summary>GetMouseButtonDown next frame, GetMouseButtonUp the frame after.</summary>
        public static void ClickMouse(int button = 0) { PressKey(KeyCode.Mouse0 + button); }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        internal static void BeginFrame(int frameCount)
        {
            frame = frameCount;
            downNow.Clear();
            upNow.Clear();
            for (int i = 0; i < changes.Count; i++)
            {
                var c = changes[i];
                if (c.frame > frame) continue;
                changes.RemoveAt(i--);
                if (c.down)
                {
                    if (held.Add(c.key)) downNow.Add(c.key);
                }
                else if (held.Remove(c.key)) upNow.Add(c.key);
            }
        }

        internal static void Reset()
        {
            held.Clear(); downNow.Clear(); upNow.Clear(); changes.Clear();
            frame = 0;
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }

        // ---- game side ----
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downNow.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return upNow.Contains(key); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return downNow.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return upNow.Contains(KeyCode.Mouse0 + button); }

        // Unity's key names the game asks for are letters ("n"), which match their KeyCode names.
        static KeyCode KeyFromName(string name)
        {
            string n = (name ?? "").Trim();
            KeyCode k;
            if (Enum.TryParse(n, true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
