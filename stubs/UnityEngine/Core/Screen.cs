// Part of the Unity engine stand-in: Screen, a fixed 1080 x 1920 portrait phone at 440 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 440f; } }
    }
}
