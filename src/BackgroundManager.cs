/*
 * Cross-fades between two stacked UI Images when the background sprite changes. m_BG[0] shows the
 * current sprite and m_BG[1] fades the new one in over it. When a fade ends, the new sprite is
 * copied to the bottom image and the top one is disabled, so the next change starts from the same
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BackgroundManager : MonoBehaviour
{
    public UnityEngine.UI.Image[] m_BG;
    private UnityEngine.UI.Image showBG;
    private UnityEngine.UI.Image tweenBg;
    private static Color cAlpha0 = new Color(1, 1, 1, 0f);
    public static BackgroundManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Requires m_BG to hold at least two Images. A request for the sprite already held by the
    /// fading image is ignored.
    /// </summary>
    public void SetBackground(Sprite sprite)
    {
        if (tweenBg != null && tweenBg.sprite == sprite)
        {
            return;
        }
        // The first call shows the sprite at once with no fade and leaves the top image disabled.
        if (showBG == null || tweenBg == null)
        {
            showBG = m_BG[0];
            tweenBg = m_BG[1];
            showBG.gameObject.SetActive(true);
            tweenBg.gameObject.SetActive(true);
            showBG.sprite = tweenBg.sprite = sprite;
            tweenBg.color = Color.white;
            tweenBg.enabled = false;
        }
        else
        {
            // Later calls put the previous sprite on the bottom image and the new one on top at
            // alpha 0. Restarting the coroutine stops an earlier fade from overwriting this one.
            tweenBg.enabled = true;
            showBG.sprite = tweenBg.sprite;
            tweenBg.sprite = sprite;
            tweenBg.color = cAlpha0;
            StopAllCoroutines();
            StartCoroutine(TweenBackground());
        }
    }
    /// <summary>
    /// Alpha rises linearly over 0.5 seconds of frame time: t = 1 - duration/0.5, so at the start t
    /// is 0, and after 0.25s t is 0.5. The lerp runs before the decrement, so the last frame may
    /// stop just short of fully opaque; the sprite swap below covers that.
    /// </summary>
    System.Collections.IEnumerator TweenBackground()
    {
        float duration = .5f;
        yield return new WaitWhile(() => {
            tweenBg.color = Color.Lerp(cAlpha0, Color.white, 1 - duration / .5f);
            duration -= Time.deltaTime;
            return duration > 0;
        });
        showBG.sprite = tweenBg.sprite;
        tweenBg.enabled = false;
    }
}
