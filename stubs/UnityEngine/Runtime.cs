// Stand-in for Unity's runtime services (Time, Input, Screen, Application, Debug, Resources and
// the assets they hand out, WaitForSeconds), headless: the host sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        static double now;
        /// <summary>A frame is 1/30 s of real time.</summary>
        public static float unscaledDeltaTime => 1f / 30;
        public static float timeScale = 1;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        public static float time => (float)now;
        internal static void Advance() => now += deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode? key;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        static string dataPath;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>Set by Quit; the host's loop ends after that frame.</summary>
        public static bool isQuitting { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "idle-heroes");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static void Quit() => isQuitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>For the host: a prefab built in code, as Unity would load it from its asset files.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            prefab.name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = prefab;
        }

        public static Object Load(string path) => Load<Object>(path);

        /// <summary>A registered asset, else Resources/path.json as a TextAsset or Resources/path.png as a Sprite, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset)) return asset as T;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".json"))
                return new TextAsset(File.ReadAllText(file + ".json")) as T;
            if (typeof(T).IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
                return new Sprite { name = Path.GetFileName(path) } as T;
            return null;
        }
    }
}
