// Stand-in for the game engine's immediate-mode GUI: labels and buttons are kept as lines of the
// frame for the player's screen, and a button reads true once after the player pressed its caption.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        internal static readonly List<string> lines = new List<string>();
        internal static string pressed;

        public static void Label(Rect position, string text) => lines.Add("label: " + text);
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

        public static bool Button(Rect position, string text)
        {
            lines.Add("gui: [" + text + "]");
            if (pressed != text)
                return false;
            pressed = null;
            return true;
        }
    }

    public class GUISkin
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string name) =>
            styles.TryGetValue(name, out var style) ? style : styles[name] = new GUIStyle();
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}
