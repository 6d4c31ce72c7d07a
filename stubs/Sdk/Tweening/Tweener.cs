// Stand-in for DOTween (DG.Tweening): a tween of a Vector3 value of an object, stepped each frame.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Moves a Vector3 value linearly from its value at the first step to an end value.</summary>
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        Vector3 startValue;
        bool started;
        float elapsed;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>One frame; a tween whose target was destroyed is killed without completing.</summary>
        internal void Step(float deltaTime)
        {
            if (target == null)
            {
                active = false;
                return;
            }
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            elapsed += deltaTime;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            setter(Vector3.LerpUnclamped(startValue, endValue, t));
            if (t >= 1f)
            {
                Complete();
            }
        }

        /// <summary>Stops the tween; with complete, it first jumps to its end and raises OnComplete.</summary>
        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete && target != null)
            {
                setter(endValue);
                Complete();
                return;
            }
            active = false;
        }
    }
}
