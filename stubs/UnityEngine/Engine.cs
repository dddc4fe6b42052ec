// Stand-in for the game engine's runtime services (Application, Time, Screen, Input, Debug,
// Resources, WWW, Social, AndroidJavaObject). No renderer and no Java VM: what a device would show
// is kept as lines for the player's screen (Device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, OSXWebPlayer, WindowsEditor, WindowsPlayer, IPhonePlayer, Android, WP8Player }

    public static class Application
    {
        /// <summary>The game's target.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wordtrain");
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class Time
    {
        /// <summary>The fixed step of one frame, in seconds.</summary>
        public const float Step = 0.05f;
        public static float deltaTime => Step;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * Step;
        public static float realtimeSinceStartup => time;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Touches and the mouse, set by the player or a test for one frame.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseDown;
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        internal static void SetTouch(Vector2 position, TouchPhase phase)
        {
            touches.Clear();
            touches.Add(new Touch { position = position, phase = phase });
            mousePosition = position;
            mouseDown = phase == TouchPhase.Began;
        }

        internal static void EndFrame()
        {
            touches.Clear();
            mouseDown = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class Texture2D : Object { }

    public static class Resources
    {
        /// <summary>One asset per file under Assets/Resources/path, named after the file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(dir))
                return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Asset(typeof(T), Path.GetFileNameWithoutExtension(f))).OfType<T>().ToArray();
        }

        static Object Asset(Type type, string name)
        {
            if (type == typeof(Sprite))
                return new Sprite { name = name };
            if (type != typeof(GameObject))
                return null;
            var go = new GameObject(name, false);
            go.AddComponent(typeof(SpriteRenderer));
            go.AddComponent(typeof(BoxCollider2D));
            return go;
        }
    }

    /// <summary>Reads at once. The app's own StreamingAssets URL maps to Assets/StreamingAssets.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            const string assets = "!/assets/";
            var at = url.IndexOf(assets, StringComparison.Ordinal);
            var path = at < 0 ? url : Path.Combine(Application.dataPath, "StreamingAssets", url.Substring(at + assets.Length));
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        public bool isDone => true;
        public byte[] bytes { get; }

        /// <summary>The engine frees the request's buffers here; the stand-in holds none.</summary>
        public void Dispose() { }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    /// <summary>There is no Java VM here: the stand-in device shows the call on the screen.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) =>
            Device.Show("device", string.Format("{0}.{1}({2})", className, methodName, string.Join(", ", args)));
    }

    /// <summary>What the stand-ins put on the device's screen (banner, notification, boards), by key.</summary>
    public static class Device
    {
        public static readonly SortedDictionary<string, string> Lines = new SortedDictionary<string, string>();
        public static void Show(string key, string text) => Lines[key] = text;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
