// Stand-in for the Unity engine (UnityEngine.Application): the data folder, level loading (there
// are no scene files: a load records the level, and a non-additive load destroys every object not
// kept with DontDestroyOnLoad), Quit, which ends the host's loop, and the network reachability
// (NotReachable; stand-in only, a test may set it with SetInternetReachability).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>No network is reached from here: NotReachable, unless a test's own call to
        /// SetInternetReachability says otherwise.</summary>
        public static NetworkReachability internetReachability { get; private set; }

        /// <summary>Stand-in only, for a test: what internetReachability reports from now on (the
        /// test sets NotReachable back). Nothing is ever reached either way.</summary>
        public static void SetInternetReachability(NetworkReachability reachability) { internetReachability = reachability; }

        public static void LoadLevel(string name) { EngineLoop.LoadLevel(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { EngineLoop.LoadLevel(name, false); return new AsyncOperation(); }
        public static void LoadLevelAdditive(string name) { EngineLoop.LoadLevel(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { EngineLoop.LoadLevel(name, true); return new AsyncOperation(); }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { EngineLoop.QuitRequested = true; }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            unscaledTime += seconds;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; frameCount = 0; fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
