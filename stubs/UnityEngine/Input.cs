// Stand-in for the Unity engine: Input (keys, mouse buttons, axes, mouse position) and KeyCode.
// Written for this project. The host sets the state between frames; the "Down"/"Up" edges are
// true during the first frame after the change and are cleared when that frame ends.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Members are numbered from zero in order, so their integer values differ from Unity's (there
    /// A is 97, for example); only the names match.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Insert, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        JoystickButton0, JoystickButton1
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        static HashSet<string> up = new HashSet<string>();
        static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        // ---- host side
        public static void SetKey(string keyName, bool isDown)
        {
            string k = keyName.ToLowerInvariant();
            if (isDown && held.Add(k)) down.Add(k);
            if (!isDown && held.Remove(k)) up.Add(k);
        }
        public static void SetMouseButton(int button, bool isDown)
        {
            if (mouse[button] == isDown) return;
            mouse[button] = isDown;
            if (isDown) mouseDown[button] = true; else mouseUp[button] = true;
        }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
        }
        internal static void Reset()
        {
            held.Clear(); EndFrame(); axes.Clear();
            for (int i = 0; i < 3; i++) mouse[i] = false;
            mousePosition = Vector3.zero;
        }
        // first key pressed in this frame (for Event.current)
        internal static string FirstKeyDown()
        {
            foreach (string k in down) return k;
            return null;
        }

        // ---- game side
        public static bool GetKey(string name) { return held.Contains(name); }
        /// <summary>
        /// A name that is not held, pressed or released gives false here, while Unity throws an
        /// ArgumentException for a key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetKey(KeyCode key) { return held.Contains(KeyName(key)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(KeyName(key)); }

        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

        public static float GetAxis(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v)) return v;
            // Unity throws for an axis that is not set up, but here it gives 0. Vertical and
            // Horizontal come from held arrow keys at once, without the smoothing Unity applies.
            if (axisName == "Vertical") return (held.Contains("up") ? 1f : 0f) - (held.Contains("down") ? 1f : 0f);
            if (axisName == "Horizontal") return (held.Contains("right") ? 1f : 0f) - (held.Contains("left") ? 1f : 0f);
            return 0f;
        }

        // Unity's key name for a KeyCode
        internal static string KeyName(KeyCode k)
        {
            string s = k.ToString();
            if (s.StartsWith("Alpha")) return s.Substring(5);
            if (s == "KeypadEnter") return "enter";
            if (s.StartsWith("Keypad")) return "[" + s.Substring(6) + "]";
            if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLowerInvariant();
            if (s.StartsWith("JoystickButton")) return "joystick button " + s.Substring(14);
            if (s.StartsWith("Left") || s.StartsWith("Right"))
            {
                int i = s.StartsWith("Left") ? 4 : 5;
                string side = s.Substring(0, i).ToLowerInvariant(), rest = s.Substring(i).ToLowerInvariant();
                return side + " " + (rest == "control" ? "ctrl" : rest);
            }
            return s.ToLowerInvariant();
        }
    }
}
