// Stand-in for the Unity engine's host, not the engine: scenes registered by name as code that makes
// their objects, the held keys, and the frame loop that starts, updates and collides the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static readonly List<GameObject> objects = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static string scene, next;
        public static bool quit;
        static HashSet<(GameObject, GameObject)> touching = new();

        public static void Load(string name)
        {
            objects.Clear();
            touching.Clear();
            (scene, next) = (name, null);
            scenes[name]();
        }

        /// <summary>Start once for new scripts, Update for all, then OnTriggerEnter2D for the collider pairs that
        /// have just begun to overlap; a scene that was asked for is loaded at the end, and then it returns true.</summary>
        public static bool Frame()
        {
            var live = objects.ToList();
            var scripts = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => objects.Contains(s.gameObject)))
            {
                Call(script, "Update");
            }
            var bodies = live.Where(o => objects.Contains(o) && o.GetComponents<Collider2D>().Any()).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (var a in bodies)
            {
                foreach (var b in bodies.Where(b => b != a && Overlap(a, b)))
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        foreach (var script in a.GetComponents<MonoBehaviour>())
                        {
                            Call(script, "OnTriggerEnter2D", b.GetComponents<Collider2D>()[0]);
                        }
                    }
                }
            }
            touching = now;
            if (next == null)
            {
                return false;
            }
            Load(next);
            return true;
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Bounds p = a.GetComponents<Renderer>()[0].bounds, q = b.GetComponents<Renderer>()[0].bounds;
            return Math.Abs(p.center.x - q.center.x) < (p.size.x + q.size.x) / 2 && Math.Abs(p.center.y - q.center.y) < (p.size.y + q.size.y) / 2;
        }

        /// <summary>Calls the script's method of that name, whatever its visibility, where it has one.</summary>
        public static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}
