// Part of the Unity engine stand-in: Application (data paths, network, URLs, language).
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public static string persistentDataPath { get { return StandIn.PersistentDataPath; } }

        public static string streamingAssetsPath { get { return System.IO.Path.Combine(System.AppContext.BaseDirectory, "Assets", "StreamingAssets"); } }

        // The player's `net on|off` sets it.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static SystemLanguage systemLanguage { get { return StandIn.Language; } }

        public static void OpenURL(string url) { StandIn.Out.WriteLine("[url] " + url); }
    }
}
