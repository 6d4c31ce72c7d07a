// Part of the Unity engine stand-in: Mathf, the float maths helpers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public const float Infinity = float.PositiveInfinity;
        /// <summary>
        /// Unlike Unity, this is never the smallest normal float on flush-to-zero platforms.
        /// </summary>
        public static readonly float Epsilon = float.Epsilon;

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }
}
