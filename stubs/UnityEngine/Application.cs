// Stand-in for UnityEngine.Application, Screen, Cursor, QualitySettings, SystemInfo and Debug: host-set platform facts, printed logs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19,
        WSAPlayerX64 = 19, MetroPlayerARM = 20, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }

    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public static class Application
    {
        static string dataPath_;

        public static string persistentDataPath {
            get {
                if (dataPath_ == null) {
                    string env = Environment.GetEnvironmentVariable("GARDEN_DATA_PATH");
                    dataPath_ = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : env;
                }
                Directory.CreateDirectory(dataPath_);
                return dataPath_;
            }
        }

        /// <summary>Host/tests: where save data and PlayerPrefs live.</summary>
        public static void SetPersistentDataPath(string path) {
            dataPath_ = path;
            PlayerPrefs.Reload();
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static bool isEditor { get; set; }
        public static bool isMobilePlatform { get; set; }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string productName { get; set; } = "Garden";
        public static string identifier { get; set; } = "com.garden.game";
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        internal static void ResetSettings() {
            isEditor = false;
            isMobilePlatform = false;
            platform = RuntimePlatform.WindowsPlayer;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
            runInBackground = false;
        }

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        public static void Quit() { Quit(0); }
        public static void Quit(int exitCode) {
            Console.Out.WriteLine("Application.Quit");
            if (!Engine.QuitRequested) {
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
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get { return full; } set { full = value; } }

        public static void SetResolution(int width, int height, bool fullscreen) {
            w = width; h = height; full = fullscreen;
        }

        internal static void Reset() { w = 1024; h = 768; full = false; }
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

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
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
    }

    public static class Debug
    {

        public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Str(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Engine.ReportException(exception); }
        public static void LogException(Exception exception, Object context) { Engine.ReportException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
