/*
 * Shows a reward window in four forms: skin, diamonds, a plain continue prompt, or theme. The skin
 * and diamond forms record the source, fill the icon and text through Init, choose buttons by
 * source, and grant the reward. With clickClose, all buttons are hidden, the mask button is
 * enabled, and Close is invoked by name after 5 seconds. The theme form unlocks and applies the
 * theme, then closes itself after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIAwardShow : UIWindowBase
{
    /// <summary>
    /// These numeric values are sent as tracking data in AddCoin. The two turntable sources show
    /// only the Get button.
    /// </summary>
    public enum AwardSource
    {
        GameWinDiamond = 1,
        DoubleDiamond = 2,
        ChestDiamond = 3,
        TurntableDiamond = 4,
        KeyDiamond = 8,
        LoginDiamond = 9,
        TurntableSkin = 900,
        LoginSkin = 901,
        KeySkin = 902,
    }

    public Transform Root_PlayerInfo;

    public GameObject Root_Award;
    public GameObject Root_Theme;

    public Button Btn_Continue;
    public Button Btn_Get;
    public Button Btn_Return;

    public Button Btn_Mask;
    public Sprite Sp_Diamond;
    public Image Im_Icon;
    public Image Im_Theme;
    public Text Label_Value;
    public GameObject m_Effect;

    /// <summary>
    /// Stored so that AddCoin, which runs after a delay, can report the source.
    /// </summary>
    AwardSource NowAwardSource;
    public override void Close()
    {
        base.Close();
    }
    public void Open(SkinConfig config, bool isLimited, AwardSource source, ESkinUnlockTypeMT typeMT, bool clickClose = false)
    {
        NowAwardSource = source;
        // isLimited picks the localized string key and the skin's limit type.
        Init(config.Icon, LocalizationSetting.Instance.GetString( isLimited ? "2017" : "2018"), source);
        if (isLimited)
        {
            // A limited skin is added with a duration argument of 24*60*60 = 86400. An owned skin
            // is added with 0.
            SkinManager.Instance.AddSkin(ESkinLimitType.Time, config.Key, 24 * 60 * 60, typeMT);
        }
        else
        {
            SkinManager.Instance.AddSkin(ESkinLimitType.Own, config.Key, 0, typeMT);
        }
        Common.PlaySoundEffect("Common:win");
        if (clickClose)
        {
            SetClickClose();
            // Invoke looks up "Close" by name, so renaming Close would break the auto-close.
            Invoke("Close", 5f);
        }
    }
    public void Open(int addCoin, AwardSource source, bool clickClose = false)
    {
        NowAwardSource = source;
        // The label shows the amount with a plus sign; for example, 30 becomes "+30".
        Init(Sp_Diamond, "+" + addCoin, source);
        if (clickClose)
        {
            SetClickClose();
            Invoke("Close", 5f);
        }
        StartCoroutine(AddCoin(addCoin, clickClose));
        Common.PlaySoundEffect("Common:win");
    }
    /// <summary>
    /// Does not call Init, so the icon, text and source keep whatever they held before.
    /// </summary>
    public void Open()
    {
        Im_Icon.transform.parent.gameObject.SetActive(false);
        Btn_Get.gameObject.SetActive(false);
        Btn_Continue.gameObject.SetActive(true);
    }
    public void Open(ThemeConfig config)
    {
        // The theme is unlocked, set in use, and applied to the game before the window switches
        // from the award root to the theme root.
        ThemeManager.Instance.GetTheme(config.Key);
        GameData.SetThemeUse(config.Key);
        GameManager.Instance.UpdateTheme();
        RenveVanHelper.Track("getTheme", new object[] { 0, config.Key, ThemeManager.Instance.GetOwnThemeCount() });
        Root_Award.SetActive(false);
        Root_Theme.SetActive(true);

        Btn_Get.gameObject.SetActive(false);
        Btn_Continue.gameObject.SetActive(false);
        Btn_Return.gameObject.SetActive(false);
        m_Effect.SetActive(true);
        Im_Theme.sprite = config.Preview;
        SetClickClose();
        Invoke("Close", 2f);
    }
    /// <summary>
    /// Replaces all three buttons with the full-window mask button.
    /// </summary>
    void SetClickClose()
    {
        Btn_Mask.enabled = true;
        Btn_Get.gameObject.SetActive(false);
        Btn_Continue.gameObject.SetActive(false);
        Btn_Return.gameObject.SetActive(false);
    }
    void Init(Sprite icon, string text, AwardSource source)
    {
        // A new player info item is created under Root_PlayerInfo on every Init call.
        PlayerInfoItem item = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        item.Init(UIShop.GotoIAPSource.None);
        Im_Icon.sprite = icon;
        Im_Icon.SetNativeSize();
        Label_Value.text = text;
        m_Effect.SetActive(true);
        switch (source)
        {
            case AwardSource.TurntableDiamond:
            case AwardSource.TurntableSkin:
                Btn_Continue.gameObject.SetActive(false);
                Btn_Return.gameObject.SetActive(false);
                Btn_Get.gameObject.SetActive(true);
                break;
            default:
                Btn_Continue.gameObject.SetActive(true);
                Btn_Return.gameObject.SetActive(true);
                Btn_Get.gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// The mask stays disabled during the 0.5 s wait, so a tap does nothing before the coins are
    /// granted. It is re-enabled only in clickClose mode.
    /// </summary>
    IEnumerator AddCoin(int value, bool clickClose = false)
    {
        Btn_Mask.enabled = false;
        yield return new WaitForSeconds(0.5f);
        GameData.SetCoin(value, Im_Icon.transform.position, true);
        // Tracks the amount, the source as an int, and the coin total read after SetCoin.
        RenveVanHelper.Track("getDiamond", new object[] { value, (int)NowAwardSource, GameData.GetCoin() });
        if (clickClose)
        {
            Btn_Mask.enabled = true;
        }
    }
    public void ButtonEvent_Continue()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate (1);
    }
    /// <summary>
    /// Return has the same effect as Continue.
    /// </summary>
    public void ButtonEvent_Return()
    {
        ButtonEvent_Continue();
    }
    /// <summary>
    /// Performs the same steps as Continue, for the turntable's Get button.
    /// </summary>
    public void ButtonEvent_TurntableGet()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
		TUtility.Vibrate (1);
    }
}
