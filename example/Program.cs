// The start: does the host's part that the engine does in Unity. It loads scene 0, then runs the
// game from typed commands, one a line, until their end or a quit. Its argument names the
// PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The unscaled length of a frame, in seconds.</summary>
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        Engine.output = Console.WriteLine;
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var answer = Run(line);
            if (answer != null) Console.WriteLine(answer);
        }
    }

    /// <summary>Loads scene 0 with PlayerPrefs from that file and runs its first frame.</summary>
    public static void Start(string prefsFile)
    {
        Engine.Begin(Scenes.Table, prefsFile);
        Frame();
    }

    public static void Frame() => Engine.Frame(Step);

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step) && !Engine.quit; i++) Frame();
    }

    /// <summary>Runs one command; returns what to tell the player, if anything.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words)
        {
            case []:
                return null;
            case ["click", var x, var y] when Number(x, out var left) && Number(y, out var top):
                Engine.Click(left, top);
                Frame();
                return null;
            case ["press", var name, var method]:
                return Press(name, method);
            case ["touch" or "leave", var a, var b]:
                return Touch(a, b, words[0] == "touch");
            case ["wait", var s] when Number(s, out var seconds):
                Wait(seconds);
                return null;
            case ["show"]:
                return Show();
            default:
                return "can't read: " + line;
        }
    }

    static bool Number(string text, out float value) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>A UI button: calls that public method of the script on the object.</summary>
    static string Press(string name, string method)
    {
        var target = Engine.Find(name);
        if (target == null) return "no object " + name;
        var script = target.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (script == null) return $"{name} has no method {method}";
        Engine.Call(script, method);
        Frame();
        return null;
    }

    static string Touch(string a, string b, bool enter)
    {
        var first = Engine.Find(a);
        var second = Engine.Find(b);
        if (first == null || second == null) return "no object " + (first == null ? a : b);
        bool met = Engine.Touch(first, second, enter);
        Frame();
        return met ? null : $"{a} and {b} can't meet: one is inactive or has no collider";
    }

    /// <summary>The screen: what the last paint drew, the active texts, images, cameras and objects.</summary>
    static string Show()
    {
        var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        var lines = new List<string>
        {
            $"scene {Engine.loadedScene.buildIndex} \"{Engine.loadedScene.name}\", time scale {Time.timeScale}, volume {AudioListener.volume}"
        };
        lines.AddRange(Engine.drawn);
        lines.AddRange(live.SelectMany(o => o.GetComponents<Text>()).Select(t => $"text {t.gameObject.name}: {t.text}"));
        lines.AddRange(live.SelectMany(o => o.GetComponents<Image>()).Select(i => $"image {i.gameObject.name}: fill {i.fillAmount:0.##}"));
        lines.Add("cameras: " + string.Join(", ", live.SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled).Select(c => c.gameObject.name)));
        lines.Add("objects: " + string.Join(", ", live.Select(o => o.name)));
        return string.Join("\n", lines);
    }
}
