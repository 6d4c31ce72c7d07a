// Stand-in for the outside SDKs: the hidden object whose frames drive the tweens and the delayed SDK answers.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A hidden MonoBehaviour kept across scene loads. Steps the live tweens each frame and runs the
/// SDK answers that arrive on later frames. Made again if it was destroyed (as by an engine reset);
/// its tweens and pending answers go with it.
/// </summary>
internal sealed class SdkRunner : MonoBehaviour
{
    static SdkRunner current;

    readonly List<Tweener> tweens = new List<Tweener>();

    /// <summary>The live runner, made when there is none.</summary>
    public static SdkRunner Get()
    {
        if (current == null)
        {
            GameObject holder = new GameObject("[Sdk]");
            UnityEngine.Object.DontDestroyOnLoad(holder);
            current = holder.AddComponent<SdkRunner>();
        }
        return current;
    }

    /// <summary>The live runner, or null when there is none (nothing is made).</summary>
    public static SdkRunner Existing
    {
        get { return current == null ? null : current; }
    }

    /// <summary>Runs each action on its own later frame: the first on the next frame, the second on the one after.</summary>
    public static void OnNextFrames(params System.Action[] actions)
    {
        SdkRunner runner = Get();
        runner.StartCoroutine(runner.RunOnFrames(actions));
    }

    IEnumerator RunOnFrames(System.Action[] actions)
    {
        foreach (System.Action action in actions)
        {
            yield return null;
            action();
        }
    }

    public void AddTween(Tweener tween)
    {
        tweens.Add(tween);
    }

    /// <summary>Kills every live tween (completing each first when asked); returns how many.</summary>
    public int KillAll(bool complete)
    {
        List<Tweener> live = new List<Tweener>(tweens);
        tweens.Clear();
        foreach (Tweener tween in live)
        {
            tween.Kill(complete);
        }
        return live.Count;
    }

    void Update()
    {
        if (tweens.Count == 0)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        foreach (Tweener tween in new List<Tweener>(tweens))
        {
            if (tween.active)
            {
                tween.Step(deltaTime);
            }
        }
        tweens.RemoveAll(t => !t.active);
    }
}
