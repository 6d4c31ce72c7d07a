/*
 * Fills one turntable slot from an AwardConfig. A coin award shows the config icon and its amount,
 * and a skin award shows the skin's icon with a localized label. Any other award type leaves the
 * slot unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableItem : MonoBehaviour
{
    public Image Im_Icon;
    public Text Label_Num;
    public AwardConfig m_Config;
    public bool m_IsSureGetAward;

    //转盘的物品
    public void Init(AwardConfig config)
    {
        m_Config = config;
        switch (m_Config.AwardType)
        {
            case EAwarType.Coin:
                Im_Icon.sprite = m_Config.Icon;
                Label_Num.text = string.Empty + m_Config.Value;
                break;

            case EAwarType.Skin:
                Im_Icon.sprite = m_Config.Skin.Icon;
                Label_Num.text = LocalizationSetting.Instance.GetString("2027");
                break;
        }
    }
}
