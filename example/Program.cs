using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds the scene, runs the frames and takes one command a line:
/// wait SECONDS | click PATH | drag PATH PATH | drag PATH X Y | press PATH | press X Y | move X Y |
/// release | key NAME | show [PATH] | quit. An optional argument names the platform (Android).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        Scene.Build();
        SceneManager.Load();
        SceneManager.Frame();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            if (a[0] == "quit") break;
            try { Run(a); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }

    static void Run(string[] a)
    {
        switch (a[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(a[1]) * 30); i > 0 && !Application.isQuitting; i--) SceneManager.Frame();
                break;
            case "click": EventSystem.Click(Path(a[1])); break;
            case "drag":
                if (a.Length == 3) EventSystem.Drag(Path(a[1]), Path(a[2]));
                else EventSystem.Drag(Path(a[1]), Point(a, 2));
                break;
            case "press": EventSystem.Press(a.Length == 2 ? (Vector2)Path(a[1]).transform.position : Point(a, 1)); break;
            case "move": EventSystem.Move(Point(a, 1)); break;
            case "release": EventSystem.Release(); break;
            case "key": EventSystem.Key(Enum.Parse<KeyCode>(a[1])); break;
            case "show": Console.Write(SceneManager.Screen(Path(a.Length > 1 ? a[1] : "Canvas").transform)); break;
            default: Console.WriteLine("? unknown command " + a[0]); break;
        }
    }

    static GameObject Path(string path) => Scene.Find(path) ?? throw new ArgumentException("no object at " + path);

    static Vector2 Point(string[] a, int i) => new Vector2(Number(a[i]), Number(a[i + 1]));

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
