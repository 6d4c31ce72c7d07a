// Stand-in for DOTween (DG.Tweening): the tween settings and controls used on a tween (OnComplete, WaitForCompletion).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the callback raised when the tween reaches its end (not when it is killed).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>A yield instruction for coroutines that waits until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new Tween.WaitForTween(t);
        }
    }
}
