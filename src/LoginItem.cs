using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the daily reward calendar. The award appears after the item's delay, so the days pop
/// in one after another.
/// </summary>
public class LoginItem : MonoBehaviour
{
    public GameObject Root_Award;
    public Image Im_Icon;
    public Image Im_Mask;
    public Image Im_Current;
    public Text Label_Day;
    public Text Label_Value;

    public int Index { get; private set; }
    public AwardConfig m_Config;

    public void Init(int index, AwardConfig config, float delay)
    {
        Index = index;
        // A skin the player already owns is replaced by the login replacement award.
        if (config.AwardType == EAwarType.Skin && SkinManager.Instance.CheckOwnSkin(config.Skin))
        {
            config = AwardSetting.Instance.LoginSkinReplace;
        }
        m_Config = config;
        Im_Mask.gameObject.SetActive(false);
        Im_Current.gameObject.SetActive(false);
        Label_Day.text = string.Format(LocalizationSetting.Instance.GetString("2028"), Index + 1);
        Root_Award.SetActive(false);
        Invoke("ShowAward", delay);
    }

    void ShowAward()
    {
        switch (m_Config.AwardType)
        {
            case EAwarType.Coin:
                Im_Icon.sprite = m_Config.Icon;
                Label_Value.text = "+" + m_Config.Value;
                break;

            case EAwarType.Skin:
                Im_Icon.sprite = m_Config.Skin.Icon;
                Label_Value.text = LocalizationSetting.Instance.GetString("2027");
                break;
        }
        Root_Award.SetActive(true);
        Root_Award.transform.localScale = Vector3.zero;
        Root_Award.transform.DOScale(Vector3.one, 0.2f);
    }
}
