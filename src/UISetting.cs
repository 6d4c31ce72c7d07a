using UnityEngine;
using UnityEngine.UI;

public class UISetting : UIWindowBase
{
    #region UI Property

    public Button Btn_Privacy;
    public Button Btn_GM_Level;
    public Button Btn_GM_ABTest;
    public Button Btn_OppoPrivacy;
    public ButtonOnOff Btn_Sound;
    public ButtonOnOff Btn_BGM;
    public ButtonOnOff Btn_Shake;

    public Text Label_GM_ABTest;
    public Text Label_GM_Level;
    public InputField Input_GM_Level;

    #endregion
    private void Start()
    {
        bool on = PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 0;
        Btn_Sound.SetDefaultState(on);
        Btn_Sound.OnChangeState = OnChangeSound;
        on = PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 0;
        Btn_BGM.SetDefaultState(on);
        Btn_BGM.OnChangeState = OnChangeBGM;
        on = GameData.GetVibrate();
        Btn_Shake.SetDefaultState(on);
        Btn_Shake.OnChangeState = OnChangeShake;
        Btn_Privacy.gameObject.SetActive(GameData.GetGDPR_EUUser());
        Input_GM_Level.gameObject.SetActive(GameSetting.Test_ShowGMTools);
        Btn_GM_ABTest.gameObject.SetActive(GameSetting.Test_ShowGMTools);
        Label_GM_ABTest.text = GameData.Version_ABTest + "-" + GameData.ABGameType;
        Label_GM_Level.text = "Level: " + (GameManager.Instance.m_CurrentLevel.Index + 1);
#if !UNITY_IOS
        GameObject restoreButton = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Btn_Restore");
        if (restoreButton != null)
        {
            restoreButton.SetActive(false);
        }
#endif
        if (GameSetting.AppPlatform == PlatformVersion.ChineseAndroid)//中国版
        {
            Btn_OppoPrivacy.gameObject.SetActive(true);
        }
    }

    public override void Close()
    {
        base.Close();
    }

    #region Button Event

    public void ButtonEvent_Close()
    {
        Close();

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void OnChangeSound(bool on)
    {
        WJSound2D.MuteSoundEffect = !on;
        UIManager.Instance.m_AudioScource.mute = !on;
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void OnChangeBGM(bool on)
    {
        WJSound2D.MuteBackground = !on;
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void OnChangeShake(bool on)
    {
        GameData.SetVibrate(on);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
    public void ButtonEvent_Restore()
    {
        IapManager.restoreFinishDelegate = delegate (string sku, IapManager.IapResult result)
        {
             if (result == IapManager.IapResult.Success || result == IapManager.IapResult.RepeatedPurchase || result == IapManager.IapResult.IOSSandboxSuccess)
            {
                Debug.Log("恢复购买成功");
                switch (sku)
                {
                    case "st20190929rdnoads":
                        ShopManager.OnBuyAds();
                        break;
                    case "st20191016rdbundle":
                        ShopManager.OnBuyAds();
                        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Gift_1", 0, ESkinUnlockTypeMT.NoAdsGift);
                        break;
                }
                UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1053"));
            }
        };
        IapManager.InAppRestore();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
    public void ButtonEvent_Privacy()
    { 
        if (!GameData.GetGDPR_EUUser())
            return;
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIGDPR>(EUIName.GDPR, (UIGDPR win) => { win.Open(UIGDPR.eSource.Setting); });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_GM_ABTest()
    {
        int length = System.Enum.GetValues(typeof(GameData.GameModeType)).Length;
        int next = (int)GameData.ABGameType + 1;
        if (next >= length)
            next = 0;
        GameData.SetTestModeABType((GameData.GameModeType)next);

        Label_GM_ABTest.text = GameData.Version_ABTest + "-" + GameData.ABGameType;
    }

    public void ButtonEvent_GM_Level()
    {
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
        Label_GM_Level.text = "Level: " + (GameManager.Instance.m_CurrentLevel.Index + 1);
    }

    public void OnEndInputLevel(string input)
    {
        int uiNum = 0;
        int.TryParse(input, out uiNum);
        uiNum -= 1;
        if (uiNum < 0 || uiNum >= LevelSetting.Instance.levels.Length)
            return;
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(uiNum));
    }
    #endregion
    public void ButtonEvent_URL(string url)
    {
        Application.OpenURL(url);
    }
    public void ButtonEvent_OppoPrivacy()
    {
        WJUtils.OpenURL("https://www.privacy-site.example/privacy_policy_zh.html");
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
