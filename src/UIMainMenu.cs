/*
 * Main menu window that first decides whether to stay. A pending login award, or three or more
 * owned keys, replaces it with that window, which reopens the main menu when it closes. Otherwise
 * it lays out its buttons and shows the player info bar, hints for affordable skins and unlocked
 * themes, and the logo or the current level. Each screen button closes all windows and opens its
 * screen with a callback that reopens the main menu, so the menu is rebuilt and Start runs again
 * on return.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UIWindowBase
{
    public GameObject Root_CHSOnly;

    [Header("Binding")]
    public Transform Root_PlayerInfo;

    public Button Btn_NoAds;

    public Button Btn_Skin;

    public Button Btn_Theme;

    public Button Btn_GDPRWarning;

    public Button Btn_OppoMore;

    /// <summary>
    /// Static, so it keeps its value across menu instances; chooses between showing the logo and
    /// the level label.
    /// </summary>
    public static bool IsShowLogo = true;

    public Image Im_Logo;

    public Image Im_SkinHint;

    public Image Im_ThemeHint;

    public Text Label_Level;

    public GameObject Root_LevelIndex;

    public Image[] Im_LevelIndex;

    public Sprite[] Sp_LevelIndex;

    /// <summary>
    /// Set in Awake to the most recently awakened menu.
    /// </summary>
    public static UIMainMenu Instance
    {
        get;
        private set;
    }

    private int CurrentTabIndex = -1;

    private bool b_CanClickTab = true;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void Start()
    {
        // The warning button is refreshed here only when no GDPR tips window is open.
        if (UIManager.Instance.GetOpenWindow<UIGDPRTips>(EUIName.GDPRTips) == null)
        {
            CheckGDPRWarning();
        }
        // The login award comes first: past level index 4 and not yet collected. The early return
        // skips the rest of setup, since this menu is closed and a fresh one opens after the login
        // window.
        if (GameData.GetLevelIndex() > 4 && !GameData.GetLoginAwardGet())
        {
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UILogin>(EUIName.Login, delegate(UILogin win)
            {
                win.OnCloseOpen = delegate
                {
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                };
            });
            return;
        }
        // Same pattern for the key window when three or more keys are owned.
        if (GameData.GetOwnKey() >= 3)
        {
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIKey>(EUIName.Key, delegate(UIKey win)
            {
                win.OnCloseOpen = delegate
                {
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                };
            });
            return;
        }
        Btn_Theme.gameObject.SetActive(false);
        // With the theme button hidden, the no-ads and skin buttons are placed 200 above and 200
        // below on the same x.
        Btn_NoAds.GetComponent<RectTransform>().anchoredPosition = new Vector2(64f, 200f);
        Btn_Skin.GetComponent<RectTransform>().anchoredPosition = new Vector2(64f, -200f);
        // The offline warning appears only after level index 4.
        if (GameData.GetLevelIndex() > 4 && Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIManager.Instance.OpenWindow<UINetWarning>(EUIName.NetWarning);
        }
        PlayerInfoItem playerInfoItem = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        playerInfoItem.Init(UIShop.GotoIAPSource.MainPageTopRightDiamond);
        // No-ads is offered only when in-app purchases are enabled and it hasn't been bought yet.
        if (Common.IsIapDisabled())
        {
            Btn_NoAds.gameObject.SetActive(false);
        }
        else
        {
            Btn_NoAds.gameObject.SetActive(!GameData.GetNoAds());
        }
        SkinManager.Instance.CheckLimitSkin();
        CheckSkinCanBuy();
        CheckThemeCanGet();
        UIManager.ShowCrossAds();
        // The level index is zero-based, so index 0 shows as level 1.
        Label_Level.text = LocalizationSetting.Instance.GetString("2001") + " " + (GameManager.Instance.m_CurrentLevel.Index + 1);
        Im_Logo.gameObject.SetActive(IsShowLogo);
        Label_Level.gameObject.SetActive(!IsShowLogo);
        Root_LevelIndex.SetActive(false);
        WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Btn_GameCenter").SetActive(false);
        Btn_OppoMore.gameObject.SetActive(false);
    }

    public void CheckGDPRWarning()
    {
        // Shown for EU users missing either consent, ads or analytics.
        Btn_GDPRWarning.gameObject.SetActive(GameData.GetGDPR_EUUser() && (!GameData.GetGDPR_ADS() || !GameData.GetGDPR_Analytics()));
    }

    /// <summary>
    /// The hint shows if any unowned coin-priced skin costs no more than the current coins, e.g.
    /// 300 against 500 coins; the loop stops at the first match.
    /// </summary>
    private void CheckSkinCanBuy()
    {
        Im_SkinHint.gameObject.SetActive(false);
        for (int i = 0; i < SkinSetting.Instance.Skins.Length; i++)
        {
            SkinConfig skinConfig = SkinSetting.Instance.Skins[i];
            if (!SkinManager.Instance.CheckOwnSkin(skinConfig) && skinConfig.ShopType == ESkinType.Coin && GameData.GetCoin() >= skinConfig.Price)
            {
                Im_SkinHint.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// The hint shows if any theme with an index below ThemeManager's progress index is not owned
    /// yet.
    /// </summary>
    private void CheckThemeCanGet()
    {
        Im_ThemeHint.gameObject.SetActive(false);
        for (int i = 0; i < ThemeSetting.Instance.themes.Length; i++)
        {
            if (!ThemeManager.Instance.CheckThemeOwn(ThemeSetting.Instance.themes[i].Key) && i < ThemeManager.Instance.CurrentProgressIndex)
            {
                Im_ThemeHint.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Cross ads shown in Start are cancelled before the close animation plays.
    /// </summary>
    public override void Close()
    {
        base.Close();
        UIManager.CancleCrossAds();
        GetComponent<Animation>().Play("UIMainMenu_Close");
        UIManager.CancleCrossAds();
    }

    public void ButtonEvent_Setting()
    {
        // Closing everything first leaves only the settings window open; its close callback
        // rebuilds the menu.
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UISetting>(EUIName.Setting, delegate(UISetting win)
        {
            win.OnCloseOpen = delegate
            {
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Share()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        UIManager.GameShare();
    }

    public void ButtonEvent_GameCenter()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Sends the no-ads purchase. When its callback runs, the award window is shown and the menu
    /// reopens when that window closes. Button feedback plays immediately, before any purchase
    /// result.
    /// </summary>
    public void ButtonEvent_NoAds()
    {
        ShopManager.RequestPurchase("NoAds", 0, delegate
        {
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, delegate(UIAwardShow win)
            {
                win.Open();
                win.OnCloseOpen = delegate
                {
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                };
            });
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Shop()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Skin()
    {
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UISkin>(EUIName.Skin, delegate(UISkin win)
        {
            win.OnCloseOpen = delegate
            {
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Theme()
    {
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UITheme>(EUIName.Theme, delegate(UITheme win)
        {
            win.OnCloseOpen = delegate
            {
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_GDPRWarming()
    {
        // Does nothing for non-EU users, the same condition that keeps the warning button hidden.
        if (!GameData.GetGDPR_EUUser())
        {
            return;
        }
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR, delegate(UIGDPR win)
        {
            win.Open(3);
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_GM_ClearData()
    {
        // Erases every PlayerPrefs key and saves at once.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    public void ButtonEvent_OppoMore()
    {
        WJUtils.CallAction_Void(7000, string.Empty);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
