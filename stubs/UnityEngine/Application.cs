// Stand-in for UnityEngine.Application, Screen, Cursor, QualitySettings, SystemInfo and Debug: host-set platform facts, printed logs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Settings such as platform, isEditor and systemLanguage can be set here, while Unity's are
    /// read-only, and persistentDataPath comes from the GARDEN_DATA_PATH variable or a data folder
    /// in the working directory. Quit does not end the process: it prints, and sends
    /// OnApplicationQuit to all objects only while no quit has been requested yet. Screen stays at
    /// 1024 by 768, and OpenURL only prints the address.
    /// </summary>
    public enum RuntimePlatform
    {
        WindowsPlayer = 2
    }

    public enum SystemLanguage
    {
        English = 10
    }

    public static class Application
    {
        static string persistentPath;

        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GARDEN_DATA_PATH");
                    persistentPath = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : env;
                }
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
        }

        /// <summary>Host/tests: where save data and PlayerPrefs live.</summary>
        public static void SetPersistentDataPath(string path)
        {
            persistentPath = path;
            PlayerPrefs.Reload();
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static bool isEditor { get; set; }
        public static bool isMobilePlatform { get; set; }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string productName { get; set; } = "Garden";
        public static string identifier { get; set; } = "com.garden.game";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        internal static void ResetSettings()
        {
            isEditor = false;
            isMobilePlatform = false;
            platform = RuntimePlatform.WindowsPlayer;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
            runInBackground = false;
        }

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        public static void Quit() { Quit(0); }
        public static void Quit(int exitCode)
        {
            Console.Out.WriteLine("Application.Quit");
            if (!Engine.QuitRequested)
            {
                Engine.QuitRequested = true;
                Engine.CallOnAll("OnApplicationQuit");
            }
        }
    }

    public static class Screen
    {
        static int w = 1024, h = 768;
        static bool full;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static bool fullScreen { get { return full; } set { full = value; } }

        internal static void Reset() { w = 1024; h = 768; full = false; }
    }

    public enum CursorMode { Auto = 0 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        /// <summary>The texture last given to SetCursor (null: the system cursor).</summary>
        public static Texture2D current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
    }

    public static class Debug
    {

        public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Str(message)); }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
