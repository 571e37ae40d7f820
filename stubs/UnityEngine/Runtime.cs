// Stand-in for the Unity engine's static services: application and scene loading, time, the
// screen, the log, PlayerPrefs kept in a plain text file, and immediate-mode GUI (IMGUI) that
// records what each pass draws and answers posted clicks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel => Engine.loadedScene.buildIndex;

        /// <summary>Loads the scene with that build index at the end of the frame.</summary>
        public static void LoadLevel(int index) =>
            Engine.Pend(Engine.scenes.FirstOrDefault(s => s.buildIndex == index), index.ToString(), null);

        public static void OpenURL(string url) => Engine.Say("url: " + url);

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Say("quit");
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public static class Screen
    {
        public static int width => 1000;
        public static int height => 600;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Say("log: " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        /// <summary>Reads what the last Save wrote to that file, if anything.</summary>
        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int split = line.LastIndexOf('=');
                values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}x{height:0.#})";
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) =>
            Engine.drawn.Add($"texture {image.name} at {position}");

        /// <summary>True in the pass that holds a click inside it; the click is then used up.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add($"button style {style.name} at {position}");
            if (Engine.click is not Vector3 point || !position.Contains(point)) return false;
            Engine.click = null;
            return true;
        }
    }
}
