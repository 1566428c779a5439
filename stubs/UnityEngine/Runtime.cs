// Stand-in for the Unity engine: Time, Random, Debug and PlayerPrefs (in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Game time, advanced only by PlayerLoop.RunFrame; realtimeSinceStartup is the unscaled game clock.
    public static class Time
    {
        internal static double s_Time;
        internal static double s_Unscaled;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_Unscaled; }
        }

        public static float deltaTime { get; private set; } = 1f / 30f;
        public static float unscaledDeltaTime { get; private set; } = 1f / 30f;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            s_Time += deltaTime;
            s_Unscaled += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_Unscaled = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 1f / 30f;
        }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            lock (typeof(Random))
            {
                return min >= max ? min : s_Rng.Next(min, max);
            }
        }

        // Both bounds are included.
        public static float Range(float min, float max)
        {
            return min + value * (max - min);
        }

        public static float value
        {
            get
            {
                lock (typeof(Random))
                {
                    return (float)(s_Rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
                }
            }
        }
    }

    // Writes to the console and keeps the last messages in logs ("[Log] ...", "[Warning] ...", "[Error] ...").
    public static class Debug
    {
        public const int maxLogs = 2000;

        // Hosts may read it (lock it while other threads may log); PlayerLoop.Reset clears it.
        public static readonly List<string> logs = new List<string>();

        // Hosts may turn the console output off.
        public static bool writeToConsole = true;

        static void Write(string kind, object message)
        {
            string line = "[" + kind + "] " + (message?.ToString() ?? "Null");
            lock (logs)
            {
                logs.Add(line);
                if (logs.Count > maxLogs)
                {
                    logs.RemoveRange(0, logs.Count - maxLogs);
                }
            }
            if (writeToConsole)
            {
                Console.WriteLine(line);
            }
        }

        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void Log(object message, Object context)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error", message);
        }

        // The exception with its stack, as an error.
        public static void LogException(Exception exception)
        {
            Write("Error", exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write("Error", exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write("Error", "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write("Error", "Assertion failed: " + message);
            }
        }
    }

    // In memory; PlayerLoop.Reset clears it.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_Values)
            {
                return s_Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        static void Set(string key, object value)
        {
            lock (s_Values)
            {
                s_Values[key] = value;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            lock (s_Values)
            {
                return s_Values.ContainsKey(key);
            }
        }

        public static void DeleteAll()
        {
            lock (s_Values)
            {
                s_Values.Clear();
            }
        }
    }
}
