// Stand-in for what Unity's player gets from the phone (not Unity's code): touches, acceleration
// and the back key as the host sets them each frame, a fixed frame time, PlayerPrefs kept in a
// file, Application, Screen and Debug, which print; and the Android activity, whose only call
// here is Vibrate, which prints the vibration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static bool escape;

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static bool multiTouchEnabled { get; set; }

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 second every frame, unlike Unity, which measures the real time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => Engine.frameTime;

        public static float time => (float) Engine.time;
    }

    // Kept in a file, one key a line, saved on each change.
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
                            values[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture)
                                : line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object) line[2];
                }
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Engine.Print("prefs " + key + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            // The whole file is rewritten on every Set, unlike Unity, which writes PlayerPrefs to
            // disk only on Save or on quitting.
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        private static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Application
    {
        /// <summary>
        /// Always false here; Unity gives true when running in the editor.
        /// </summary>
        public static bool isEditor => false;

        public static void OpenURL(string url)
        {
            Engine.Print("url " + url);
        }

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quitRequested = true;
        }

        public static void LoadLevel(int index)
        {
            Engine.levelToLoad = index;
        }
    }

    public enum ScreenOrientation
    {
        AutoRotation
    }

    public static class Screen
    {
        private static bool landscapeRight;
        private static ScreenOrientation screenOrientation;

        public static bool autorotateToLandscapeRight
        {
            get { return landscapeRight; }
            set
            {
                landscapeRight = value;
                Engine.Print("screen autorotate to landscape right " + (value ? "on" : "off"));
            }
        }

        public static ScreenOrientation orientation
        {
            get { return screenOrientation; }
            set
            {
                screenOrientation = value;
                Engine.Print("screen orientation " + value);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log " + message);
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            // Every method but Vibrate is ignored, unlike Unity, which calls the named Java
            // method.
            if (methodName == "Vibrate")
                Engine.Print("vibrate " + args[0] + " ms");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
                throw new InvalidOperationException("no Android field " + className + "." + fieldName + " here");
            return new T();
        }
    }
}
