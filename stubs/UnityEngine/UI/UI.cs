// Stand-in for the game engine's UI components (UnityEngine.UI): the values the scripts read and
// set, shown by the player.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;

        /// <summary>The script method a tap on the toggle calls, from the scene file.</summary>
        internal string onValueChanged;
    }
}
