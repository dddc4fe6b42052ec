// Stand-in for the game engine's player: the program's Main. It opens the first scene (or the one
// named), reads commands, one a line, from standard input, runs a few frames after each and prints
// the screen. Settings: --data DIR (the saved-data folder), --seat first|second (Play Games room).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static int Main(string[] args)
        {
            var scene = "Loading";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data")
                    Application.persistentDataPath = args[++i];
                else if (args[i] == "--seat")
                    GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient.LocalSortsFirst = args[++i] != "second";
                else
                    scene = args[i];
            }
            Console.WriteLine(Do("load " + scene));
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
                Console.WriteLine(Do(line.Trim()));
            return 0;
        }

        /// <summary>Runs one command, then frames until the scene has settled, and returns the screen.</summary>
        public static string Do(string command)
        {
            var words = command.Split(' ', 2);
            var rest = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "load":
                    Directory.CreateDirectory(Application.persistentDataPath);
                    Scene.Load(rest);
                    break;
                // Unlike a Unity Button, which invokes the listeners wired to onClick, a click
                // here calls the named method on the first active script that declares it.
                case "click":
                    var target = Scene.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                        .FirstOrDefault(b => b.GetType().GetMethod(rest, Type.EmptyTypes) != null);
                    if (target == null)
                        return "no button calls " + rest + " here";
                    // Every toggle wired to that method is set on, rather than flipped as a tap on
                    // a Unity toggle would do.
                    foreach (var toggle in Scene.Objects.Select(o => o.GetComponent<Toggle>()).Where(t => t != null && t.onValueChanged == rest))
                        toggle.isOn = true;
                    Scene.Call(target, rest);
                    break;
                case "gui":
                    GUI.pressed = rest;
                    break;
                case "type":
                    var field = rest.Split(' ', 2);
                    GameObject.Find(field[0]).GetComponent<InputField>().text = field.Length > 1 ? field[1] : string.Empty;
                    break;
                case "tap":
                    var xy = rest.Split(' ');
                    var at = xy.Length == 2 ? new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0)
                        : Shown().Where(o => o.name == rest).Select(ScreenPoint).DefaultIfEmpty(new Vector3(-1, -1, 0)).First();
                    Input.SetTouch(at, TouchPhase.Began);
                    break;
                case "swipe":
                    var from = new Vector2(540, 1600);
                    var by = new Dictionary<string, Vector2> { ["left"] = new Vector2(-400, 0), ["right"] = new Vector2(400, 0), ["up"] = new Vector2(0, 300), ["down"] = new Vector2(0, -400) }[rest];
                    Input.SetTouch(from, TouchPhase.Began);
                    Scene.Frame();
                    Input.SetTouch(new Vector2(from.x + by.x, from.y + by.y), TouchPhase.Ended);
                    break;
                case "wait":
                    for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.Step); i > 0; i--)
                        Scene.Frame();
                    break;
                case "peer":
                    GooglePlayGames.PlayGamesPlatform.Instance.RealTime.Receive(rest);
                    break;
                default:
                    return "commands: click METHOD, gui CAPTION, type FIELD TEXT, tap X Y, tap NAME, swipe left|right|up|down, wait SECONDS, peer MESSAGE, load SCENE, quit";
            }
            var settled = 0;
            for (int frames = 0; settled < 2 && frames < 10; frames++)
            {
                var before = Scene.loads;
                Scene.Frame();
                settled = Scene.loads == before ? settled + 1 : 0;
            }
            GUI.pressed = null;
            return ScreenText();
        }

        static IEnumerable<GameObject> Shown() => Scene.Objects.Where(o => o.activeInHierarchy &&
            (o.GetComponent<SpriteRenderer>() != null || o.GetComponent<Collider2D>() != null));

        static Vector3 ScreenPoint(GameObject o) =>
            Camera.main.WorldToScreenPoint(o.transform.position + (o.GetComponent<Collider2D>()?.offset ?? Vector2.zero));

        static string ScreenText()
        {
            var s = new StringBuilder("== " + Scene.Name + " ==\n");
            foreach (var o in Scene.Objects.Where(o => o.activeInHierarchy))
            {
                foreach (var c in o.components.OfType<Behaviour>())
                {
                    var shown = c switch
                    {
                        Text t => t.text,
                        InputField f => f.text,
                        Toggle t => t.isOn ? "on" : "off",
                        Button => string.Join(" ", o.GetComponentsInChildren<Text>().Select(t => t.text)),
                        Image i => i.sprite?.name,
                        _ => null,
                    };
                    if (shown != null)
                        s.AppendLine(c.GetType().Name + " " + o.name + ": " + shown.Replace(Environment.NewLine, " / ").TrimEnd(' ', '/'));
                }
            }
            foreach (var line in GUI.lines)
                s.AppendLine(line);
            foreach (var o in Shown())
            {
                var p = ScreenPoint(o);
                s.AppendLine(string.Format("object {0} at {1:F0} {2:F0}", o.name, p.x, p.y));
            }
            foreach (var line in Device.Lines)
                s.AppendLine(line.Key + ": " + line.Value);
            return s.ToString();
        }
    }
}
