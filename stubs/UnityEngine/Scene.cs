// Stand-in for the game engine's scene loading and frame loop. A scene is read from
// Assets/Scenes/<name>.txt, one object a line:
//   name | parent | tag | x,y,z | Component Component(field=OtherObject) Toggle(onValueChanged=Method)
// Each frame: Start for new scripts, Update, coroutines, OnGUI; a requested scene load happens at
// the end of the frame, and Awake runs for every script of the new scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Scene.pending = sceneName;
    }
}

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string Name, pending;
        internal static int loads;

        internal static void Add(GameObject o) => Objects.Add(o);
        internal static void Remove(GameObject o) => Objects.Remove(o);

        static List<MonoBehaviour> Behaviours() => Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void Awaken(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        /// <summary>Calls a script's parameterless method, private too; an exception is logged, as the engine does.</summary>
        internal static object Call(MonoBehaviour b, string method)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static Coroutine Run(Coroutine co)
        {
            coroutines.Add(co);
            return co;
        }

        internal static void Frame()
        {
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && b.Alive))
                Call(b, "Update");
            foreach (var co in coroutines.ToList())
                if (!co.owner.Alive || co.startedFrame < Time.frameCount && !co.routine.MoveNext())
                    coroutines.Remove(co);
            GUI.lines.Clear();
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, layout
            // and repaint included.
            foreach (var b in Behaviours().Where(b => b.Alive))
                Call(b, "OnGUI");
            Input.EndFrame();
            Time.frameCount++;
            if (pending != null)
                Load(pending);
        }

        internal static void Load(string sceneName)
        {
            var lines = File.ReadAllLines(Path.Combine(Application.dataPath, "Scenes", sceneName + ".txt"));
            pending = null;
            // Old objects are only flagged destroyed. No OnDestroy runs and no object survives,
            // whereas Unity calls OnDestroy on unloaded objects and keeps those marked
            // DontDestroyOnLoad.
            foreach (var o in Objects.ToList())
                o.destroyed = true;
            Objects.Clear();
            coroutines.Clear();
            GUI.lines.Clear();
            Name = sceneName;
            loads++;
            var wiring = new List<(Component, string, string)>();
            foreach (var line in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var col = line.Split('|').Select(c => c.Trim()).ToArray();
                var go = new GameObject(col[0]);
                if (col[1] != "-")
                    go.SetParent(Objects.Last(o => o.name == col[1]));
                if (col[2] != "-")
                    go.tag = col[2];
                if (col[3] != "-")
                {
                    var p = col[3].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    go.transform.position = new Vector3(p[0], p[1], p[2]);
                }
                foreach (Match m in Regex.Matches(col[4], @"(\w+)(?:\((\w+)=([^)]+)\))?"))
                {
                    var type = typeof(Scene).Assembly.GetTypes().Single(t => t.Name == m.Groups[1].Value && typeof(Component).IsAssignableFrom(t));
                    var c = go.AddComponent(type);
                    if (m.Groups[2].Success)
                        wiring.Add((c, m.Groups[2].Value, m.Groups[3].Value));
                }
            }
            foreach (var (c, field, target) in wiring)
            {
                var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(c, f.FieldType == typeof(string) ? target : Objects.First(o => o.name == target).components.First(f.FieldType.IsInstanceOfType));
            }
            // Awake runs for inactive objects too, whereas Unity holds it back until the object is
            // activated.
            foreach (var o in Objects.ToList())
                Awaken(o);
        }
    }
}
