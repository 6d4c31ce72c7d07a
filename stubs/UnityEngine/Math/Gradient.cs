// Part of the Unity engine stand-in: Gradient (blend mode) and its colour keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        // In time order, as Unity keeps them. No alpha keys: the alpha is 1 throughout (Unity's default alpha keys).
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        public Color Evaluate(float time)
        {
            GradientColorKey[] k = colorKeys;
            int i = 0;
            while (i < k.Length - 1 && time > k[i + 1].time) i++;
            Color c = i + 1 < k.Length && time > k[i].time
                ? Color.Lerp(k[i].color, k[i + 1].color, (time - k[i].time) / (k[i + 1].time - k[i].time))
                : k[i].color;
            c.a = 1f;
            return c;
        }
    }
}
