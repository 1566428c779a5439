// Stand-in for the Unity engine: Application, SystemInfo, Input and their enums (settable by hosts).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_Persistent;
        static string s_Streaming;

        // Defaults to a folder under the temp dir; created when read.
        public static string persistentDataPath
        {
            get
            {
                string p = s_Persistent ?? Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set { s_Persistent = value; }
        }

        public static string streamingAssetsPath
        {
            get { return s_Streaming ?? Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets"); }
            set { s_Streaming = value; }
        }

        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "Game";
    }

    public static class SystemInfo
    {
        public static float batteryLevel { get; set; } = 1f;
    }

    // No real input: the pointer position is set by hosts; buttons read as up.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
