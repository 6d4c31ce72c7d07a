// Part of the Unity engine stand-in: Time, in fixed frames of 0.02 s of game time (so runs repeat exactly).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 0.02f;
        internal static double s_Time;            // scaled
        internal static double s_UnscaledTime;
        internal static double s_FixedTime;
        internal static double s_FixedAccumulator;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static int s_FrameCount;

        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : FrameStep * s_TimeScale; } }
        public static float unscaledDeltaTime { get { return FrameStep; } }
        /// <summary>
        /// This is read-only here and stays at 0.02 s, while Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime { get { return FrameStep; } }
        public static float fixedUnscaledDeltaTime { get { return FrameStep; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_UnscaledTime += FrameStep;
            s_Time += FrameStep * (double)s_TimeScale;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_FixedAccumulator = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            s_FrameCount = 0;
        }
    }
}
