using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example joins it, with a fresh save folder and every static at its first value.</summary>
static class Play
{
    public static void Start(string save = null)
    {
        foreach (var assembly in new[] { typeof(UIManager).Assembly, typeof(SceneManager).Assembly })
            foreach (var type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (type.TypeInitializer == null) continue;
                // Reflection will not run a type initializer twice; a call from IL does.
                var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
                var il = init.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (save != null) File.WriteAllText(SavePath, save);
        Scene.Build();
        SceneManager.Load();
        SceneManager.Frame();
    }

    public static string SavePath => Path.Combine(Application.persistentDataPath, "ByJson.json");

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 30); i > 0; i--) SceneManager.Frame();
    }

    public static GameObject Find(string path) => Scene.Find(path);

    public static string Text(string path) => Find(path).GetComponent<Text>().text;
}
