// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI): what OnGUI draws is kept for the
// host to show, and the host presses a button or toggle by its text, or moves the slider under a
// label, for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        static readonly List<string> drawing = new List<string>();
        static string pressed, sliding;
        static float slideTo;
        static bool sliderNext;

        public static bool changed;
        /// <summary>What the last frame's OnGUI drew: "button TEXT", "toggle TEXT", "label TEXT", "window TEXT".</summary>
        public static string[] lastFrame { get; private set; } = new string[0];

        /// <summary>The host presses the button or toggle labelled text in the next OnGUI.</summary>
        public static void Press(string text) { pressed = text; }

        /// <summary>The host moves the slider drawn right after the label that begins with label to value in the next OnGUI.</summary>
        public static void Slide(string label, float value) { sliding = label; slideTo = value; }

        internal static void BeginFrame() { drawing.Clear(); changed = false; }
        /// <summary>True when an OnGUI pass took the host's input (a control changed): as Unity does, OnGUI then runs again to repaint.</summary>
        internal static bool Repaint()
        {
            if (!changed) return false;
            BeginFrame();
            return true;
        }
        internal static void EndFrame() { lastFrame = drawing.ToArray(); pressed = sliding = null; }
        internal static void Reset() { drawing.Clear(); lastFrame = new string[0]; pressed = sliding = null; }

        static bool Hit(string text)
        {
            if (pressed != text) return false;
            pressed = null;
            changed = true;
            return true;
        }

        public static bool Button(Rect position, string text) { drawing.Add("button " + text); return Hit(text); }
        public static bool Toggle(Rect position, bool value, string text) { drawing.Add("toggle " + text); return Hit(text) ? !value : value; }
        public static void Label(Rect position, string text)
        {
            drawing.Add("label " + text);
            sliderNext = sliding != null && text.StartsWith(sliding);
        }
        /// <summary>The value, or the host's value held between the slider's ends.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!sliderNext) return value;
            sliderNext = false;
            sliding = null;
            changed = true;
            return Mathf.Clamp(slideTo, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
        }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawing.Add("window " + text);
            func(id);
            return clientRect;
        }
    }
}
