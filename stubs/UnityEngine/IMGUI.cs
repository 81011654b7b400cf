// Stand-in for the Unity engine: IMGUI kept as data (GUI, GUILayout, GUISkin, Event). Written for
// this project. Nothing is drawn: each frame's OnGUI calls are recorded as text lines, GUI.Button
// returns true for a label the host clicked, and text the host types goes into the focused field.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : Object
    {
        public GUISkin() { }
        public GUISkin(string name) { this.name = name; }
    }

    public sealed class GUILayoutOption { }

    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

    public sealed class Event
    {
        public EventType type;
        public KeyCode keyCode;
        public char character;
        internal static Event frameEvent = new Event { type = EventType.Repaint };

        /// <summary>
        /// One event per OnGUI pass, either Repaint or KeyDown for the first key pressed this
        /// frame; Unity instead calls OnGUI several times a frame, with Layout, Repaint and input
        /// events in turn.
        /// </summary>
        public static Event current { get { return frameEvent; } }
        public void Use() { type = EventType.Used; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        public static Color contentColor = Color.white;
        public static int depth;

        static List<string> pendingClicks = new List<string>();
        static List<string> clicks = new List<string>();
        static string pendingText;
        static List<string> lines = new List<string>();
        static List<string> lastLines = new List<string>();
        static string focusName;
        static string nextName;
        static List<string> namesThisFrame = new List<string>(), namesLastFrame = new List<string>();
        static List<string> fieldsThisFrame = new List<string>(), fieldsLastFrame = new List<string>();

        // ---- host side
        public static void Click(string label) { pendingClicks.Add(Norm(label)); }
        public static void Type(string text) { pendingText = (pendingText ?? "") + text; }
        public static List<string> LastFrame { get { return lastLines; } }

        internal static void Reset()
        {
            pendingClicks.Clear(); clicks.Clear(); pendingText = null; lines.Clear(); lastLines = new List<string>();
            focusName = null; nextName = null; namesLastFrame.Clear(); fieldsLastFrame.Clear();
            skin = null; contentColor = Color.white; depth = 0;
        }

        internal static void BeginFrame()
        {
            clicks = new List<string>(pendingClicks);
            pendingClicks.Clear();
        }

        internal static void BeginOnGUI()
        {
            lines = new List<string>();
            namesThisFrame = new List<string>();
            fieldsThisFrame = new List<string>();
            Event e = new Event { type = EventType.Repaint };
            string k = Input.FirstKeyDown();
            if (k != null)
            {
                e.type = EventType.KeyDown;
                foreach (KeyCode c in Enum.GetValues(typeof(KeyCode))) if (Input.KeyName(c) == k) { e.keyCode = c; break; }
                if (k == "return" || k == "enter") e.character = '\n';
                else if (k.Length == 1) e.character = k[0];
                else if (k == "space") e.character = ' ';
            }
            Event.frameEvent = e;
        }

        internal static void EndOnGUI()
        {
            lastLines = lines;
            namesLastFrame = namesThisFrame;
            fieldsLastFrame = fieldsThisFrame;
            clicks.Clear();
            Event.frameEvent = new Event { type = EventType.Repaint };
        }

        static string Norm(string s) { return (s ?? "").Replace("\r", "").Replace('\n', ' '); }

        internal static bool DoButton(string label)
        {
            string n = Norm(label);
            lines.Add("button: " + n);
            TakeName();
            return clicks.Remove(n);
        }

        internal static void DoLabel(string text) { lines.Add("label: " + Norm(text)); TakeName(); }

        internal static string TakeName()
        {
            string n = nextName ?? "";
            nextName = null;
            namesThisFrame.Add(n);
            return n;
        }

        internal static string DoField(string value)
        {
            string n = TakeName();
            fieldsThisFrame.Add(n);
            bool focused;
            if (focusName != null && namesLastFrame.Contains(focusName)) focused = n == focusName;
            else focused = fieldsLastFrame.Count > 0 && fieldsThisFrame.Count == fieldsLastFrame.Count;
            if (focused && pendingText != null) { value = (value ?? "") + pendingText; pendingText = null; }
            lines.Add("field: " + (value ?? ""));
            return value;
        }

        // ---- game side
        public static bool Button(Rect position, string text) { return DoButton(text); }
        /// <summary>
        /// Nothing is drawn or dragged: the title is recorded, func runs at once, and clientRect
        /// comes back unchanged, whereas Unity returns the window's rect after any drag.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string title)
        {
            lines.Add("window: " + Norm(title));
            func(id);
            return clientRect;
        }
        public static void DragWindow() { }
        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { focusName = name; }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.DoLabel(text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.DoField(text); }
        /// <summary>
        /// Returns the position it was given, never a scrolled one as Unity would, though it still
        /// uses up the pending control name.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { GUI.TakeName(); return scrollPosition; }
        public static void EndScrollView() { }
        /// <summary>
        /// Layout is ignored: the options and these group and spacing calls do nothing, unlike
        /// Unity, which arranges controls by them.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
    }
}
