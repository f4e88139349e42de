// Stand-in for the Unity engine's device side: input (axes and touches, fed by the host), screen,
// application, system info, the console log and PlayerPrefs, which are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touches = new List<Touch>();

        /// <summary>
        /// Unity throws for an axis name that is not set up; this stub returns 0, and with no
        /// smoothing the value is exactly what the host set.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host: holds an axis (-1 to 1).</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = Math.Clamp(value, -1f, 1f); }

        /// <summary>Host: a finger goes down, moves or lifts; the phase holds for one frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touches.Clear();
            touches.Add(new Touch { fingerId = 0, phase = phase, position = position });
        }

        public static void SetTouch(TouchPhase phase)
        {
            if (touches.Count > 0) SetTouch(phase, touches[0].position);
        }

        internal static void NextFrame()
        {
            for (int i = touches.Count - 1; i >= 0; i--)
                if (touches[i].phase == TouchPhase.Ended) touches.RemoveAt(i);
                else touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the device's screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, tvOS, OSXEditor, WindowsEditor }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.placeholder.game";

        public static string temporaryCachePath =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), identifier)).FullName;

        /// <summary>
        /// Only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Opening " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in phone";
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>Host: reads the prefs from a file and keeps them there.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                    values[kv[0]] = int.Parse(kv[1]);
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            // Each SetInt here rewrites the whole file at once; Unity keeps changes in memory
            // until Save or quit.
            File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
