// Stand-in for the Unity engine (UnityEngine): level loading over the Host's level list, the
// saved-data folder (from the UNITY_PERSISTENT_DATA_PATH setting), OpenURL and Quit (logged).
using System;
using System.IO;

namespace UnityEngine
{
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isLoadingLevel { get { return Host.PendingLoad != null; } }
        public static int levelCount { get { return Host.Levels.Length; } }
        /// <summary>
        /// Fixed here: always Android, and isEditor always false, where Unity reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        /// <summary>The folder of saved data: UNITY_PERSISTENT_DATA_PATH, else a folder under the temp path.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Unity's dataPath is the game's own data folder; this stub returns the saved-data folder
        /// instead.
        /// </summary>
        public static string dataPath { get { return persistentDataPath; } }

        public static void LoadLevel(int index) { Host.RequestLoad(index); }

        public static void LoadLevel(string name) { Host.RequestLoad(Host.LevelIndex(name)); }

        public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLoad(index); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Host.RequestLoad(Host.LevelIndex(levelName)); }

        /// <summary>
        /// Only logged; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }
    }
}
