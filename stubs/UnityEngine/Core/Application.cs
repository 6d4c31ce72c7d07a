// Part of the Unity engine stand-in: Application (data paths, network, URLs, language).
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public static string persistentDataPath { get { return StandIn.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets"); } }

        public static NetworkReachability internetReachability
        {
            get { return StandIn.InternetReachability; }
            set { StandIn.InternetReachability = value; }
        }

        public static SystemLanguage systemLanguage { get { return StandIn.Language; } }
        public static bool isEditor { get { return false; } }

        public static void OpenURL(string url) { StandIn.Out.WriteLine("[url] " + url); }
    }
}
