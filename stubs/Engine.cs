// Stand-in for the Unity player loop (not Unity's code): it holds the loaded scene, calls the
// scripts' Awake, Start, Update and FixedUpdate by name, runs coroutines, animation clocks and
// timed Destroy, and prints each thing a player would see or hear as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60f;

        public static TextWriter output = Console.Out;
        public static int levelToLoad = -1;
        public static bool quitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static double time;
        internal static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int afterFrame;
            public double at;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        public static void Print(string line)
        {
            if (!building)
                output.WriteLine(line);
        }

        // Stores a state a player can see and prints its line when the state changes.
        internal static void Change<T>(ref T field, T value, string line)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
                Print(line);
            field = value;
        }

        // Makes the scene with build (objects and public fields, nothing printed), then Awake on all, then Start on all.
        public static void Load(Action build)
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            levelToLoad = -1;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (MonoBehaviour script in Scripts())
                Wake(script);
            foreach (MonoBehaviour script in Scripts())
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
        }

        public static void Frame(Touch[] touches, Vector3 acceleration, bool escape)
        {
            frame++;
            time += frameTime;
            Input.touches = touches;
            Input.acceleration = acceleration;
            Input.escape = escape;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                Wake(script);
                if (script.enabled && !script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            // Each running script gets one Update and then one FixedUpdate a frame, all Updates
            // first, unlike Unity, which runs FixedUpdate on its own fixed step, before Update,
            // zero or more times a frame.
            foreach (string method in new[] { "Update", "FixedUpdate" })
                foreach (MonoBehaviour script in scripts)
                    if (script.enabled && script.started && script.gameObject.activeInHierarchy && !script.gameObject.destroyed)
                        Call(script, method);
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (frame > routine.afterFrame && time >= routine.at - 1e-6)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            }
            foreach (GameObject gameObject in objects.ToList())
                if (gameObject.activeInHierarchy)
                    foreach (Animation animation in gameObject.components.OfType<Animation>())
                        animation.Advance(frameTime);
            foreach (KeyValuePair<GameObject, double> due in destroys.Where(d => d.Value <= time + 1e-6).ToList())
            {
                destroys.Remove(due);
                Remove(due.Key);
            }
            Input.touches = new Touch[0];
            Input.escape = false;
        }

        // Finds an object by its whole path, active or not: what the host may address.
        public static GameObject Find(string path)
        {
            return objects.FirstOrDefault(o => o.path == path);
        }

        // Takes an object and its children out of the scene: a prefab, which only Instantiate copies.
        public static GameObject Asset(GameObject gameObject)
        {
            objects.RemoveAll(o => o == gameObject || o.transform.IsChildOf(gameObject.transform));
            return gameObject;
        }

        internal static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (script.awake || !script.gameObject.activeInHierarchy)
                return;
            script.awake = true;
            Call(script, "Awake");
        }

        private static void Call(MonoBehaviour script, string method)
        {
            MethodInfo info = Method(script.GetType(), method);
            if (info != null)
                Invoke(script, info, new object[0]);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!messages.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                messages[key] = info;
            }
            return info;
        }

        internal static void Invoke(MonoBehaviour script, MethodInfo info, object[] arguments)
        {
            try
            {
                object result = info.Invoke(script, arguments);
                if (result is IEnumerator steps)
                    StartCoroutine(script, steps);
            }
            catch (TargetInvocationException e)
            {
                Exception(script, info.Name, e.InnerException);
            }
        }

        private static void Exception(MonoBehaviour script, string method, Exception e)
        {
            Print("exception in " + script.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                string name = routine.steps.GetType().Name;
                Exception(routine.owner, name.StartsWith("<") ? name.Substring(1, name.IndexOf('>') - 1) : name, e);
                return;
            }
            routine.afterFrame = frame;
            // Any yield but WaitForSeconds resumes on the next frame, a yielded coroutine
            // included, unlike Unity, which waits for a yielded Coroutine to finish.
            routine.at = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static void Destroy(GameObject gameObject, float delay)
        {
            destroys.Add(new KeyValuePair<GameObject, double>(gameObject, time + delay));
        }

        private static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed)
                return;
            Print("removed " + gameObject.path);
            foreach (GameObject o in objects.Where(o => o == gameObject || o.transform.IsChildOf(gameObject.transform)).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
            }
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
