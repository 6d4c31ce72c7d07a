using UnityEngine;
using System.Collections;
using System;

public class CoinAnimation : MonoBehaviour
{
    Action OnEnd;
    public float Duration = 0.5f;
    public float CircleRange = 100f;
    public void Play(Vector3 startLocal, Vector3 endLocal, Action onEnd)
    {
        // Reseeds Unity's shared generator from time in hundredths of a second and the coin's place
        // among its siblings, so coins started in the same hundredth get different offsets.
        UnityEngine.Random.InitState((int)(Time.realtimeSinceStartup * 100) + transform.GetSiblingIndex());
        OnEnd = onEnd;
        // Random start within CircleRange of the given point, so a burst of coins spreads out.
        startLocal += (Vector3)UnityEngine.Random.insideUnitCircle * CircleRange;
        startLocal.z = 0f;
        endLocal.z = 0f;
        transform.localPosition = startLocal;

        StartCoroutine(_Motion(startLocal, endLocal));
    }
    IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0f;
        yield return new WaitWhile(
            () => {
                transform.localPosition = Vector3.Lerp(start, end, time / Duration);
                // Each check advances by the frame's unscaled time, so the flight lasts Duration at
                // any frame rate.
                time += Time.unscaledDeltaTime;
                return time < Duration;
            }
        );

        // The callback runs before the coin destroys its own GameObject.
        if (OnEnd != null)
        {
            OnEnd();
        }
        GameObject.Destroy(gameObject);
    }
}
