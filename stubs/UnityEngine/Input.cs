// Plain stand-in for the Unity engine, not the engine: input that the host sets for the next frame,
// time, the screen, immediate-mode GUI, stored prefs, resources and the application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, Home }

    public enum ScreenOrientation { LandscapeLeft, Portrait }

    public static class Input
    {
        // Set by the host. Keys, the click and the typed text last one frame; the rest stay. A button held
        // is down in its first frame only.
        public static Vector3 mousePosition, acceleration;
        public static bool mouseDown;
        public static string inputString = "";
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<string> buttonsBefore = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !buttonsBefore.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
            inputString = "";
            buttonsBefore.Clear();
            buttonsBefore.UnionWith(buttons);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);
    }

    /// <summary>Immediate mode: a click inside a control picks what lies under the pointer. GUI's y runs from the top.</summary>
    public static class GUI
    {
        static Vector2 scrollOffset;
        static Rect focus;

        static bool Clicked(Rect position, out float x, out float y)
        {
            x = Input.mousePosition.x - scrollOffset.x;
            y = Screen.height - Input.mousePosition.y - scrollOffset.y;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector3(x, y, 0));
        }

        /// <summary>Typed text goes into the text field clicked last; a backspace takes a character off.</summary>
        public static string TextField(Rect position, string text)
        {
            if (Clicked(position, out _, out _)) focus = position;
            if (!focus.Equals(position)) return text;
            foreach (char c in Input.inputString) text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
            return text;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scrollOffset = new Vector2 { x = position.x - scrollPosition.x, y = position.y - scrollPosition.y };
            return scrollPosition;
        }

        public static void EndScrollView() => scrollOffset = Vector2.zero;
        public static int Toolbar(Rect position, int selected, Texture[] images) => Grid(position, selected, images.Length, images.Length);
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) => Grid(position, selected, texts.Length, xCount);
        public static void Label(Rect position, Texture image) { }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) =>
            Clicked(position, out float x, out _) ? leftValue + (x - position.x) / position.width * (rightValue - leftValue) : value;

        static int Grid(Rect position, int selected, int count, int xCount)
        {
            if (!Clicked(position, out float x, out float y)) return selected;
            int rows = (count + xCount - 1) / xCount;
            int cell = (int)((y - position.y) * rows / position.height) * xCount + (int)((x - position.x) * xCount / position.width);
            return cell < count ? cell : selected;
        }
    }

    /// <summary>Values kept in memory; Save writes them to the file that the host names, and Load reads it back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            }
        }

        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>The game's Resources folder copied beside the build, and the prefabs that the host registers.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Takes a GameObject out of the scene and serves it under path.</summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.Remove(prefab, false);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".xml") || file.EndsWith(".txt")) return new TextAsset { name = path, text = File.ReadAllText(file) };
            return new AudioClip(Path.GetFileName(path));
        }
    }

    public static class Application
    {
        /// <summary>Switches at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.nextLevel = index;
        public static void OpenURL(string url) => Engine.Print("open " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quit = true;
        }
    }
}
