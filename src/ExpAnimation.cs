/*
 * Shows a text label and moves it between two local positions over Duration seconds, then runs a
 * callback and destroys itself. Play sets the text, flattens both points to z = 0, and starts the
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class ExpAnimation : MonoBehaviour
{
    Action OnEnd;
    public Text Label_txt;
    public float Duration = 0.5f;
    public  void Play(string txt, Vector3 startLocal, Vector3 endLocal, Action onEnd)
    {
        Label_txt.text = txt;
        OnEnd = onEnd;
        startLocal.z = 0f;
        endLocal.z = 0f;
        transform.localPosition = startLocal;

        StartCoroutine(_Motion(startLocal, endLocal));
    }
    IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0f;
        // The predicate runs once per frame, moving the label before it advances time, so the
        // first frame sits exactly at start.
        yield return new WaitWhile(
            () => {
                transform.localPosition = Vector3.Lerp(start, end, time / Duration);
                // Steps by the frame's unscaled time, so the flight lasts Duration at any frame rate.
                time += Time.unscaledDeltaTime;
                return time < Duration;
            }
        );

        if (OnEnd != null)
        {
            OnEnd();
        }
        // The object is destroyed after the callback.
        GameObject.Destroy(gameObject);
    }
}
