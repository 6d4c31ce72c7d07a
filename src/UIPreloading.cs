/*
 * Loading screen that starts loading the game scene and animates a row of dots while its coroutine
 * runs. On Close it fades itself out before the base close runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPreloading : UIWindowBase
{
    public CanvasGroup m_Group;

    public Text Label_Txt;

    private AsyncOperation m_Opatation;

    public float m_Duration = 0.1f;

    public int m_PointMaxNum = 3;

    public float m_CloseDutation = 2f;

    private void Start()
    {
        SceneManager.LoadScene((int)EScene.Game);
        StartCoroutine(PreLoad());
    }

    public override void Close()
    {
        StartCoroutine(CloseAlpha());
    }

    private IEnumerator PreLoad()
    {
        float duration = m_Duration;
        int count = 1;
        // The predicate always returns true, so this wait never ends on its own. Every m_Duration
        // seconds of unscaled time it writes count dots: 1, 2, 3, then back to 1.
        yield return new WaitWhile(delegate()
        {
            duration -= Time.unscaledDeltaTime;
            if (duration <= 0f)
            {
                Label_Txt.text = ".".PadRight(count, '.');
                count++;
                if (count > m_PointMaxNum)
                {
                    count = 1;
                }
                duration = m_Duration;
            }
            return true;
        });
    }

    /// <summary>
    /// Unscaled time lets the fade run even when timeScale is zero. Lerp clamps its factor, so with
    /// the default 2 s the alpha stays 1 for the first second and reaches 0 over the last.
    /// </summary>
    private IEnumerator CloseAlpha()
    {
        yield return new WaitForEndOfFrame();
        float duration = m_CloseDutation;
        yield return new WaitWhile(() => {
			duration -= Time.unscaledDeltaTime;
			m_Group.alpha = Mathf.Lerp(1f, 0f, 1f - duration);
			return duration > 0f;
		});
        base.Close();
    }
}
