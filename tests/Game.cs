using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game at level 0 as the example does, and plays input through the frame loop.</summary>
public static class Game
{
    public static List<string> said;
    public static string prefs;

    /// <summary>Starts from stored prefs ("key\ttype\tvalue" lines) and waits until the menu is up.</summary>
    public static void Start(params string[] stored)
    {
        File.WriteAllLines(prefs = Path.GetTempFileName(), stored);
        said = new List<string>();
        Engine.output = said.Add;
        Input.axes.Clear();
        Input.buttons.Clear();
        Input.acceleration = Input.mousePosition = Vector3.zero;
        AudioListener.volume = 1;
        UnityEngine.Random.InitState(1);
        Screen.width = 800;
        Screen.height = 480;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Levels.Start(prefs);
        Levels.Wait(0.1f);
    }

    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = true;
        Levels.Wait(0);
    }

    public static T One<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Single();
    public static string Text(string name) => UnityEngine.Object.FindObjectsOfType<GUIText>().Single(t => t.name == name).text;
    public static Transform Ship => UnityEngine.Object.FindObjectsOfType<shipFlight>().FirstOrDefault()?.transform;

    /// <summary>From the menu's Mission button through the briefing into the mission, out of the launch zone.</summary>
    public static void Launch()
    {
        Click(400, 216);
        Levels.Wait(8);
        Click(400, 216);
        Levels.Wait(2);
    }

    static readonly HashSet<Collider> reached = new HashSet<Collider>();

    /// <summary>Steers the ship by the axes at the nearest collider ahead that fits and that it has not come near yet,
    /// while the seconds last and the ship flies.</summary>
    public static void Fly(float seconds, Func<Collider, bool> fits)
    {
        for (float s = 0; s < seconds && Ship != null; s += Levels.step)
        {
            Vector3 p = Ship.position;
            Collider goal = UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => fits(c) && !reached.Contains(c) && c.transform.position.z > p.z + 0.5f).OrderBy(c => c.transform.position.z).FirstOrDefault();
            if (goal != null)
            {
                Vector3 d = goal.transform.position - p;
                Input.axes["Horizontal"] = Mathf.Clamp(Mathf.Atan2(d.x, d.z) * 57.3f / 30, -1, 1);
                Input.axes["Vertical"] = Mathf.Clamp(-Mathf.Atan2(d.y, d.z) * 57.3f / 30, -1, 1);
                float near = goal.radius * goal.transform.localScale.x + 0.7f;
                if (d.x * d.x + d.y * d.y + d.z * d.z < near * near) reached.Add(goal);
            }
            Levels.Wait(0);
        }
    }
}
