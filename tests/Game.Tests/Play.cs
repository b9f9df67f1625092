using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.EventSystems;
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

    public static void Wait(float seconds) => Until(() => false, seconds);

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = (int)Math.Round(seconds * 30); i > 0 && !condition(); i--) SceneManager.Frame();
        return condition();
    }

    public static GameObject Find(string path) => Scene.Find(path);

    /// <summary>The prompt's text while it shows, else null.</summary>
    public static string Prompt() => Find("Canvas/UI/PromptImg").activeSelf ? Text("Canvas/UI/PromptImg/Text") : null;

    public static string Gold => Text("Canvas/UI/Gold");

    public static void Click(string path) => EventSystem.Click(Find(path));

    public static void Drag(string from, string to) => EventSystem.Drag(Find(from), Find(to));

    /// <summary>A save file's text: gold, checkpoint and heroes as (slot, type, level, skill upgrade level).</summary>
    public static string Save(double gold, int checkPoint, params (int pos, int ismen, int level, int skill)[] heroes) =>
        $"{{\"Gold\":{gold},\"CheckPoint\":{checkPoint},\"allheroes\":[" + string.Join(",", heroes.Select(h =>
            $"{{\"pos\":{h.pos},\"ismen\":{h.ismen},\"level\":{h.level},\"damage\":1,\"PctDamage\":1,\"crit\":1,\"PctCrit\":1,\"PctSkill\":{h.skill}}}")) + "]}";

    /// <summary>The texts of every active object under the path, such as the damage numbers over the monsters.</summary>
    public static List<string> Texts(string path)
    {
        var texts = new List<string>();
        Collect(Find(path).transform, texts);
        return texts;
    }

    static void Collect(Transform t, List<string> texts)
    {
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        if (text != null && text.text != "") texts.Add(text.text);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), texts);
    }

    public static string Text(string path) => Find(path).GetComponent<Text>().text;
}
