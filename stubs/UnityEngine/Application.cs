// Stand-in for the Unity engine: Application, SystemInfo, Input and their enums (settable by hosts).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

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
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isPlaying
        {
            get { return true; }
        }

        // Hosts only: set by Quit().
        public static bool isQuitRequested { get; private set; }

        // Hosts only: the last URL given to OpenURL.
        public static string lastOpenedURL { get; private set; }

        public static void Quit()
        {
            isQuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }

        internal static void ResetHost()
        {
            isQuitRequested = false;
            lastOpenedURL = null;
        }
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
