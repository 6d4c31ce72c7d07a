/*
 * Message window used two ways: Open sets the text and button label of a modal box, while
 * OpenFloat turns the box into a toast that hides its mask and button and fades out by itself.
 * CreatFloat reuses an already open box instead of stacking another.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : UIWindowBase
{
    public Image Im_mask;

    public Button Btn_Sure;

    public Text Text_Info;

    public Text Text_Btn;

    private Coroutine Co_FloatClose;

    /// <summary>
    /// An empty button text falls back to a localized default.
    /// </summary>
    public void Open(string infoTxt, string btnTxt = "")
    {
        if (btnTxt == string.Empty)
        {
            btnTxt = LocalizationSetting.Instance.GetString("1016");
        }
        Text_Info.text = infoTxt;
        Text_Btn.text = btnTxt;
    }

    public void OpenFloat(string infoTxt)
    {
        Text_Info.text = infoTxt;
        Text_Info.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        Im_mask.gameObject.SetActive(false);
        Btn_Sure.gameObject.SetActive(false);
        // A repeated toast restarts the timer and restores full opacity, so it shows for the full
        // time again.
        if (Co_FloatClose != null)
        {
            StopCoroutine(Co_FloatClose);
        }
        m_CanvasGroup.alpha = 1;
        Co_FloatClose = StartCoroutine(FloatClose());
    }

    public static void CreatFloat(string infoTxt)
    {
        UIMessageBox openBox = UIManager.Instance.GetOpenWindow<UIMessageBox>(EUIName.MessageBox);
        if (openBox == null)
        {
            UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, delegate(UIMessageBox winfloat)
            {
                winfloat.OpenFloat(infoTxt);
            });
        }
        else
        {
            openBox.OpenFloat(infoTxt);
        }
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_OK()
    {
        Close();
    }

    /// <summary>
    /// Holds for 1 s, then fades alpha from 1 to 0 over 0.5 s (remaining time / 0.5), then closes:
    /// 1.5 s in all.
    /// </summary>
    private IEnumerator FloatClose()
    {
        yield return new WaitForSeconds(1f);
        float duration = 0.5f;
        yield return new WaitWhile(() => {
            m_CanvasGroup.alpha = duration / 0.5f;
            duration -= Time.deltaTime;
            return duration > 0f;
        });
        Close();
    }
}
