// Part of the Unity engine stand-in: Gradient (blend mode) and its colour and alpha keys.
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
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            time = Mathf.Clamp01(time);
            Color c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                GradientColorKey[] k = Sorted(colorKeys);
                c = k[0].color;
                if (time >= k[k.Length - 1].time) c = k[k.Length - 1].color;
                else
                    for (int i = 1; i < k.Length; i++)
                        if (time <= k[i].time && time >= k[i - 1].time)
                        {
                            float span = k[i].time - k[i - 1].time;
                            c = Color.Lerp(k[i - 1].color, k[i].color, span > 0f ? (time - k[i - 1].time) / span : 1f);
                            break;
                        }
            }
            float a = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                GradientAlphaKey[] k = (GradientAlphaKey[])alphaKeys.Clone();
                Array.Sort(k, (p, q) => p.time.CompareTo(q.time));
                a = k[0].alpha;
                if (time >= k[k.Length - 1].time) a = k[k.Length - 1].alpha;
                else
                    for (int i = 1; i < k.Length; i++)
                        if (time <= k[i].time && time >= k[i - 1].time)
                        {
                            float span = k[i].time - k[i - 1].time;
                            a = Mathf.Lerp(k[i - 1].alpha, k[i].alpha, span > 0f ? (time - k[i - 1].time) / span : 1f);
                            break;
                        }
            }
            c.a = a;
            return c;
        }

        static GradientColorKey[] Sorted(GradientColorKey[] keys)
        {
            GradientColorKey[] k = (GradientColorKey[])keys.Clone();
            Array.Sort(k, (p, q) => p.time.CompareTo(q.time));
            return k;
        }
    }
}
