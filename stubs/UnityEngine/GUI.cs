// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI): what OnGUI draws is kept for the
// host to show, and the host presses a button or toggle by its text for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        static readonly List<string> drawing = new List<string>();
        static string pressed;

        public static bool changed;
        /// <summary>What the last frame's OnGUI drew: "button TEXT", "toggle TEXT", "label TEXT", "window TEXT".</summary>
        public static string[] lastFrame { get; private set; } = new string[0];

        /// <summary>The host presses the button or toggle labelled text in the next OnGUI.</summary>
        public static void Press(string text) { pressed = text; }

        internal static void BeginFrame() { drawing.Clear(); changed = false; }
        internal static void EndFrame() { lastFrame = drawing.ToArray(); pressed = null; }
        internal static void Reset() { drawing.Clear(); lastFrame = new string[0]; pressed = null; }

        static bool Hit(string text)
        {
            if (pressed != text) return false;
            pressed = null;
            changed = true;
            return true;
        }

        public static bool Button(Rect position, string text) { drawing.Add("button " + text); return Hit(text); }
        public static bool Toggle(Rect position, bool value, string text) { drawing.Add("toggle " + text); return Hit(text) ? !value : value; }
        public static void Label(Rect position, string text) { drawing.Add("label " + text); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawing.Add("window " + text);
            func(id);
            return clientRect;
        }
    }
}
