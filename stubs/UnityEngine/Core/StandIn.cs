// Part of the Unity engine stand-in: the stand-ins' settings (output, data folder, language, network, ads) and the test reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class StandIn
    {
        // Where the player and the service stand-ins print.
        public static TextWriter Out = Console.Out;
        public static string PersistentDataPath = DefaultDataPath();
        public static SystemLanguage Language = DefaultLanguage();
        public static bool AdsFill = true;
        // Tests may set this so an exception in a message, coroutine or Invoke fails them (it is always printed to stderr).
        public static bool ThrowExceptions;

        static string DefaultDataPath()
        {
            string env = Environment.GetEnvironmentVariable("STANDIN_DATA_PATH");
            if (!string.IsNullOrEmpty(env)) return env;
            string home = Environment.GetEnvironmentVariable("HOME");
            if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(home, ".domino-standin");
        }

        static SystemLanguage DefaultLanguage()
        {
            string env = Environment.GetEnvironmentVariable("STANDIN_LANGUAGE");
            SystemLanguage lang;
            if (!string.IsNullOrEmpty(env) && Enum.TryParse(env, true, out lang)) return lang;
            return SystemLanguage.English;
        }

        // Tests: destroy every object at once, time 0, timeScale 1, Random seeded 0, PlayerPrefs reloaded from the
        // new folder, network reachable, AdsFill true, input cleared. Scene builders stay registered.
        public static void Reset(string persistentDataPath)
        {
            Runtime.DestroyAll();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Time.Reset();
            EngineLoop.Paused = false;
            Input.Reset();
            Random.InitState(0);
            PersistentDataPath = persistentDataPath;
            PlayerPrefs.Reload();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AdsFill = true;
            Debug.unityLogger.logEnabled = true;
        }

        // The saved preferences, sorted by key (for the player's `prefs` command).
        public static List<KeyValuePair<string, object>> PlayerPrefsEntries() { return PlayerPrefs.Entries(); }
    }
}
