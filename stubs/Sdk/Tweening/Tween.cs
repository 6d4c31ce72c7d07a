// Stand-in for DOTween (DG.Tweening): a tween, its state and the wait for its end.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A running animation of a value over a duration (linear).</summary>
    public abstract class Tween
    {
        internal bool active = true;
        internal TweenCallback onComplete;

        internal void Complete()
        {
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>Waits until the tween completes or is killed.</summary>
        internal sealed class WaitForTween : CustomYieldInstruction
        {
            readonly Tween tween;

            public WaitForTween(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting
            {
                get { return tween.active; }
            }
        }
    }
}
