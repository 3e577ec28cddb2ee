// Not Unity's API: the frame loop that the engine would run, for the host program and the tests.
// Messages go to every behaviour on an object by method name, private ones included, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> output = Console.WriteLine;
        public static bool quit;
        static Action<int> buildLevel;
        internal static int nextLevel = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Print(string line) => output(line);
        internal static IEnumerable<T> Live<T>() where T : Component => objects.SelectMany(o => o.components).OfType<T>();

        /// <summary>Clears the scene, even what was kept across levels, and builds level 0 with buildLevel.</summary>
        public static void Start(Action<int> build)
        {
            foreach (GameObject o in objects.ToArray()) Remove(o, true);
            destroys.Clear();
            touching.Clear();
            quit = false;
            nextLevel = -1;
            buildLevel = build;
            Print("level 0");
            build(0);
        }

        /// <summary>One frame: Awake then Start for behaviours added since the last frame, Update, OnGUI, the
        /// colliders' messages, then the destroys and the level switch.</summary>
        public static void Tick(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] woken = fresh.ToArray();
            fresh.Clear();
            // Awake waits for the next Tick in this stub, while Unity calls it during
            // AddComponent, so a field set right after AddComponent is already there when Awake
            // runs here.
            foreach (MonoBehaviour b in woken) Send(b, "Awake");
            foreach (MonoBehaviour b in woken) { Send(b, "Start"); b.started = true; }
            MonoBehaviour[] live = Live<MonoBehaviour>().Where(b => b.started).ToArray();
            foreach (MonoBehaviour b in live) if (b.enabled && !b.dead) Send(b, "Update");
            foreach (MonoBehaviour b in live) if (b.enabled && !b.dead) Send(b, "OnGUI");
            Collide();
            foreach (Object o in destroys.ToArray())
            {
                if (o is GameObject g) Remove(g, true);
                else if (o is Component c) { c.dead = true; c.gameObject.components.Remove(c); fresh.Remove(c as MonoBehaviour); }
            }
            destroys.Clear();
            SwitchLevel();
            Input.EndFrame();
        }

        static void SwitchLevel()
        {
            if (nextLevel < 0) return;
            int level = nextLevel;
            nextLevel = -1;
            foreach (GameObject o in objects.ToArray()) if (!o.keep) Remove(o, true);
            Print("level " + level);
            buildLevel(level);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToArray()) Send(b, "OnLevelWasLoaded", level);
        }

        /// <summary>Takes an object and its children out of the scene; kill marks them destroyed.</summary>
        internal static void Remove(GameObject g, bool kill)
        {
            objects.Remove(g);
            fresh.RemoveAll(b => ReferenceEquals(b.gameObject, g));
            g.dead = kill;
            foreach (Component c in g.components) c.dead = kill;
            foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject, kill);
        }

        /// <summary>Enter and Stay each frame, and Exit, to triggers; OnCollisionEnter when neither is a trigger.</summary>
        static void Collide()
        {
            Collider[] all = Live<Collider>().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is needed for these messages here, unlike Unity, and two solid
                    // colliders get only OnCollisionEnter, never OnCollisionStay or
                    // OnCollisionExit.
                    if (!Physics.Touch(a, b)) continue;
                    now.Add((a, b));
                    bool before = touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger) Tell(a, b, before ? "OnTriggerStay" : "OnTriggerEnter");
                    else if (!before) Tell(a, b, "OnCollisionEnter");
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && !a.dead && !b.dead && (a.isTrigger || b.isTrigger)) Tell(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach ((Collider to, Collider other) in new[] { (a, b), (b, a) })
            {
                object argument = message == "OnCollisionEnter" ? new Collision { collider = other } : other;
                foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, message, argument);
            }
        }

        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), message)] = method;
            }
            // DoNotWrapExceptions lets a script's exception leave Tick and stop the rest of the
            // frame, whereas Unity logs it and goes on with the other scripts.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }
}
