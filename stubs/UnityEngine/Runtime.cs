// Stand-in for the Unity engine: Time, Random, Debug and PlayerPrefs (in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Game time, advanced only by PlayerLoop.RunFrame.
    public static class Time
    {
        internal static double s_Time;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime { get; private set; } = 1f / 30f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            s_Time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            s_Time = 0;
            frameCount = 0;
            deltaTime = 1f / 30f;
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

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        // The exception with its stack, as an error.
        public static void LogException(Exception exception)
        {
            Write("Error", exception);
        }
    }

    // In memory; PlayerLoop.Reset clears it.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps PlayerPrefs on disk between runs; these values live only in this dictionary
        /// and are gone when the process ends or DeleteAll runs.
        /// </summary>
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

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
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
