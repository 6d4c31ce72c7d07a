using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin on a skin page. The select, use and lock marks are shown by their setters; a click
/// selects the skin in the skin window.
/// </summary>
public class SkinItem : MonoBehaviour
{
    public Image Im_Icon;
    public Image Im_Select;
    public Image Im_Use;
    public Image Im_Lock;
    public Image Im_SelectRandom;
    public SkinConfig m_Config;

    public bool IsSelect
    {
        set
        {
            Im_Select.gameObject.SetActive(value);
        }
        get
        {
            return Im_Select.gameObject.activeSelf;
        }
    }

    public bool IsUse
    {
        set
        {
            Im_Use.gameObject.SetActive(value);
        }
        get
        {
            return Im_Use.gameObject.activeSelf;
        }
    }

    public bool IsLock
    {
        set
        {
            Im_Lock.gameObject.SetActive(value);
        }
        get
        {
            return Im_Lock.gameObject.activeSelf;
        }
    }

    public void Init(SkinConfig config)
    {
        m_Config = config;
        name = m_Config.Key;
        Im_Icon.sprite = m_Config.Icon;
        // The skin window marks the selected item and the one in use itself.
        IsSelect = false;
        IsUse = false;
        IsLock = !SkinManager.Instance.CheckOwnSkin(m_Config);
        Im_SelectRandom.gameObject.SetActive(false);
    }

    public void ButtonEvent_Click()
    {
        UISkin.Instance.SetSkinSelect(this);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
