/*
 * Runs a two-state on/off button driven by animation clips. SetDefaultState sets the state without
 * notifying anyone, and the clicked state is passed to OnChangeState.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ButtonOnOff : MonoBehaviour
{
    public Animation m_Animation;
    public Text Label_On;
    public Text Label_Off;
    public Image Im_On;
    public Action<bool> OnChangeState;

    public bool IsOn
    {
        get;
        private set;
    }
    const string KEY_ON = "UIButton_OnOff_On";
    const string KEY_OFF = "UIButton_OnOff_Off";
    public void SetDefaultState(bool on)
    {
        IsOn = on;
        // Plays the opposite state's clip, then samples and stops it, so the button snaps to that
        // clip's first frame.
        m_Animation.Play(IsOn ? KEY_OFF : KEY_ON);
        m_Animation.Sample();
        m_Animation.Stop();
    }
    public void ButtonEvent_Click()
    {
        // Flips the state before playing the clip, so the clip matches the new value passed to
        // listeners.
        IsOn = !IsOn;
        m_Animation.Play(IsOn ? KEY_ON : KEY_OFF);
        if (OnChangeState != null)
        {
            OnChangeState(IsOn);
        }
    }
    /// <summary>
    /// Fills the references from children named "on" and "off" when the component is reset in the
    /// editor.
    /// </summary>
    void Reset()
    {
        m_Animation = gameObject.GetComponent<Animation>();
        Transform onNode = transform.Find("on");
        if (onNode != null)
        {
            Im_On = onNode.GetComponent<Image>();
            Label_On = onNode.GetComponentInChildren<Text>();
        }
        Transform offNode = transform.Find("off");
        if (offNode != null)
        {
            Label_Off = offNode.GetComponentInChildren<Text>();
        }
    }
}
