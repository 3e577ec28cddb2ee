// The start: builds level 0 and plays the commands read from standard input, one a line, until the
// input ends or the game quits. What happens is printed; a line repeated is counted, not printed again.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    static string last;
    static int repeats;

    public static void Main(string[] args)
    {
        Engine.output = Say;
        Levels.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            switch (w[0])
            {
                case "wait": Levels.Wait(Number(w[1])); break;
                case "move": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
                case "click": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); Input.mouseDown = true; Levels.Wait(0); break;
                case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); Levels.Wait(0); break;
                case "type": Input.inputString = line.Substring(line.IndexOf("type") + 5).Replace("\\b", "\b"); Levels.Wait(0); break;
                case "axis": Input.axes[w[1]] = Number(w[2]); break;
                case "fire": if (w[1] == "on") Input.buttons.Add("Fire1"); else Input.buttons.Remove("Fire1"); break;
                case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
                case "screen":
                    Screen.width = (int)Number(w[1]);
                    Screen.height = (int)Number(w[2]);
                    if (w.Length > 3) Screen.orientation = Enum.Parse<ScreenOrientation>(w[3]);
                    break;
                case "show": Show(); break;
                default: Say("unknown command: " + line); break;
            }
        }
        // The engine writes the prefs when the game ends, so progress that nothing saved is kept.
        PlayerPrefs.Save();
        Say(null);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Every GUIText's text and every enabled GUITexture with its screen rect.</summary>
    static void Show()
    {
        foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>()) Say(text.name + ": " + text.text);
        foreach (GUITexture texture in UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled)) Say(texture.name + " " + texture.GetScreenRect());
    }

    static void Say(string line)
    {
        if (line == last) { repeats++; return; }
        if (repeats > 0) Console.WriteLine("  (" + (repeats + 1) + " times)");
        repeats = 0;
        if ((last = line) != null) Console.WriteLine(line);
    }
}
