// Stand-in for the Unity engine: Application, with the values of the game's Android build and folders in a temporary place.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static readonly string s_Root = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", Environment.ProcessId.ToString());
        static string s_PersistentDataPath;
        static LogCallback s_LogThreaded;
        static readonly object s_LogLock = new object();

        /// <summary>
        /// Always Android here, whatever machine runs the code; Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string productName { get { return "Game"; } }
        /// <summary>
        /// Always a local network here, unlike Unity, which reports the device's current
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        // Set by Quit; the engine stand-in's host may stop its frame loop on it.
        internal static bool quitRequested;

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) s_PersistentDataPath = Directory.CreateDirectory(Path.Combine(s_Root, "files")).FullName;
                return s_PersistentDataPath;
            }
        }

        // The program's own folder stands for the installed build.
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, '/'); } }

        public static event LogCallback logMessageReceivedThreaded
        {
            add { lock (s_LogLock) s_LogThreaded += value; }
            remove { lock (s_LogLock) s_LogThreaded -= value; }
        }

        internal static bool HasLogListeners { get { return s_LogThreaded != null; } }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = s_LogThreaded;
            if (handler != null) handler(condition, stackTrace, type);
        }

        public static void Quit() { quitRequested = true; }

        /// <summary>
        /// Does nothing in this stub; Unity opens the URL in the system's browser or matching app.
        /// </summary>
        public static void OpenURL(string url) { }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }
}
