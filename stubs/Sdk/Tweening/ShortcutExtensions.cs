// Stand-in for DOTween (DG.Tweening): the transform shortcuts that start tweens.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Scales the transform (localScale) to endValue over duration seconds of game time.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tween = new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
            SdkRunner.Get().AddTween(tween);
            return tween;
        }

        /// <summary>Scales the transform uniformly to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }
    }
}
