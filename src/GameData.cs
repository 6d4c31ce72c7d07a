/*
 * Static persistence layer over PlayerPrefs for player progress, currency, settings, consent
 * flags, sign-in records, A/B grouping and analytics milestones. Each setter writes its key and
 * calls PlayerPrefs.Save right away. Each getter supplies its own default when the key is missing.
 * Some setters have side effects that tie modules together: SetCoin raises OnCoinUpdate,
 * SetLevelIndex fires level milestones, SetSkinOwn bumps the data version. InitABType must run
 * before Version_ABTest or SetTestModeABType are used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TORVILOR;
using System.Text;

public class GameData
{
    private const string KEY_DATA_VERSION = "DataVersion"; // 数据版本
    private const string KEY_NEW_GUIDE = "NewGuide"; // 新手引导
    private const string KEY_FIRST_LOGIN_DATE = "FirstLoginDate"; // 首次登录日期
    private const string KEY_SCORE = "Score"; // 记录最高分
    private const string KEY_VIBRATE = "Vibrate"; // 震动开关
    private const string KEY_LOGIN_DAYS = "LoginDays"; // 累计签到天数
    private const string KEY_LOGIN_DATE = "LoginDate"; // 上次签到日期
    private const string KEY_PLAYER_NAME = "PlayerName"; // 玩家名字
    private const string KEY_COIN = "Coin"; // 金币
    private const string KEY_NO_ADS = "NoAds"; // 去除广告
    private const string KEY_TOTAL_PLAY_TIMES = "TotalPlayTimes"; // 游戏开始次数
    private const string KEY_LOGIN_AWARD_GET = "LoginAwardGET"; // 是否领取签到奖励
    private const string KEY_LOGIN_AWARD_INDEX = "LoginAwardIndex"; // 签到奖励索引
    private const string KEY_LEVEL_INDEX = "LevelIndex"; // 关卡进度
    private const string KEY_LEVEL_DATA = "LevelData"; // 关卡数据
    private const string KEY_LEVEL_LAST_PLAY = "LevelLastPlay"; // 上次游戏关卡
    private const string KEY_SKIN_USE = "SkinUse"; // 皮肤使用
    private const string KEY_SKIN_OWNED = "SkinOwn"; // 皮肤拥有
    private const string KEY_THEME_DATA = "ThemeData"; // 主题界面数据
    private const string KEY_THEME_USE = "ThemeUse"; // 主题界面使用
    private const string KEY_OWN_KEY = "OwnKey";    // 钥匙数量
    private const string KEY_TURNTABLE_PLAYED = "TurntablePlayed"; // 转盘是否免费转过（每天第一次是免费的）
    private const string KEY_WATCH_VIDEO_TIMES = "WatchVideoTimes"; // 观看视频次数
    private const string KEY_MT_BACKGROUND_PLAY = "MT_BackgroundPlay"; // 玩游戏进度回到后台的次数
    /// <summary>
    /// Receives the new coin total and the optional start position passed to SetCoin, after the
    /// value is saved.
    /// </summary>
    public static System.Action<int, Vector3?> OnCoinUpdate = null;
    public static System.Action<int, Vector3> OnExpUpdate = null;
    #region GDPR(General Data Protection Regulation)
    private const string KEY_GDPR_EU_USER = "GDPR_EUUser"; // 是否属于欧盟管辖下的用户
    private const string KEY_GDPR_VERIFY = "GDPR_Verify"; // 是否已经处理过GDPR获取同意弹窗
    private const string KEY_GDPR_ANALYTICS = "GDPR_ANALYTICS";
    private const string KEY_GDPR_ADS = "GDPR_ADS";
    
    /// <summary>
    /// 是否属于欧盟管辖下的用户
    /// </summary>
    public static void SetGDPR_EUUser(int type)
    {
        PlayerPrefs.SetInt(KEY_GDPR_EU_USER, type);
        PlayerPrefs.Save();
    }
    public static bool GetGDPR_EUUser()
    {
        // EU status defaults to false, so InitGDPRState does nothing until SetGDPR_EUUser(1) is
        // stored; any other int reads as false.
        return PlayerPrefs.GetInt(KEY_GDPR_EU_USER, 0) == 1;
    }

    /// <summary>
    /// 是否已经处理过GDPR获取同意弹窗
    /// </summary>
    /// <returns></returns>
    public static void SetGDPR_Verify(bool verify)
    {
        PlayerPrefs.SetInt(KEY_GDPR_VERIFY, verify ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static bool GetGDPR_Verify()
    {
        return PlayerPrefs.GetInt(KEY_GDPR_VERIFY, 0) == 1;
    }
    public static void SetGDPR_Analytics(bool allow)
    {
        PlayerPrefs.SetInt(KEY_GDPR_ANALYTICS, allow ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static bool GetGDPR_Analytics()
    {
        // Analytics and ads consent both default to allowed (1) when never set.
        return PlayerPrefs.GetInt(KEY_GDPR_ANALYTICS, 1) == 1;
    }
    public static void SetGDPR_ADS(bool allow)
    {
        PlayerPrefs.SetInt(KEY_GDPR_ADS, allow ? 1 : 0);
        PlayerPrefs.Save();
    }
    public static bool GetGDPR_ADS()
    {
        return PlayerPrefs.GetInt(KEY_GDPR_ADS, 1) == 1;
    }
    /// <summary>
    /// Only EU users are affected. Analytics tracking is stopped if consent was withdrawn, and the
    /// ads consent flag is passed on to the ad SDK.
    /// </summary>
    public static void InitGDPRState()
    {
        if (!GetGDPR_EUUser())
        {
            return;
        }
        if (!GetGDPR_Analytics())
        {
            AppsFlyerEventHelper.StopTracking();
        }
        WJUtils.setGDPRAdsConsent(GetGDPR_ADS());
    }
    #endregion

    // 设置玩家名字
    public static void SetPlayerName(string name)
    {
        PlayerPrefs.SetString(KEY_PLAYER_NAME, name);
        PlayerPrefs.Save();
    }

    // 获取玩家名字
    public static string GetPlayerName()
    {
        SystemLanguage language = SettingReader.ScriptableObject.Language;
        // With no saved name, the default depends on the configured language, Chinese or
        // Simplified Chinese picking the Chinese label.
        return PlayerPrefs.GetString(KEY_PLAYER_NAME, (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified) ? "玩家" : "Player"); 
    }

    // 设置数据版本
    public static void SetDataVersion(int? version = null)
    {
        // Without an argument the stored version is incremented, e.g. 4 becomes 5; passing a value
        // overwrites it.
        PlayerPrefs.SetInt(KEY_DATA_VERSION, version.HasValue ? version.Value : (GetDataVersion() + 1));
        PlayerPrefs.Save();
    }

    // 获取数据版本
    public static int GetDataVersion()
    {
        return PlayerPrefs.GetInt(KEY_DATA_VERSION, 0);
    }

    /// <summary>
    /// With isAdd true, num is added to the stored total, so 100 plus 20 gives 120 and a negative
    /// num subtracts; with isAdd false the total is set to 20. No lower bound is applied.
    /// </summary>
    public static void SetCoin(int num, Vector3? startPos = null, bool isAdd = true)
    {
        int newCoin = isAdd ? GetCoin() + num : num;
        PlayerPrefs.SetInt(KEY_COIN, newCoin);
        PlayerPrefs.Save();
        if (OnCoinUpdate != null)
        {
            OnCoinUpdate(newCoin, startPos);
        }
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt(KEY_COIN, 0);
    }

    public static void SetNoAds(bool remove)
    {
        PlayerPrefs.SetInt(KEY_NO_ADS, remove ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool GetNoAds()
    {
        return PlayerPrefs.GetInt(KEY_NO_ADS, 0) == 1;
    }


    ///////////////////////////////////
    /// 游戏设置-震动开关：是否震动
    ///////////////////////////////////
    public static bool GetVibrate()
    {
        // Vibration is on by default.
        return PlayerPrefs.GetInt(KEY_VIBRATE, 1) == 1;
    }

    public static void SetVibrate(bool open)
    {
        PlayerPrefs.SetInt(KEY_VIBRATE, open ? 1 : 0);
        PlayerPrefs.Save();
    }

	public enum GameModeType
	{
		Mode_Default = 0,//原始
		Mode_OldUser = 1,//非新用户 （老用户）
    }
    public static GameModeType ABGameType { get; private set; }
    static int DEFAULT_AB_VERSION;
    const string KEY_AB_TEST = "ABTest";
    const string KEY_AB_INIT_VERSION = "ABInitVersion";
    /// <summary>
    /// Number of digits the version number is right-padded to, so versions with different segment
    /// counts give comparable integers.
    /// </summary>
    const int AB_GROUP_PART = 4; //版本号分组，主要是因为版本号递增导致AB分组被重置
    public static string Version_ABTest { get; private set; }
	
	public static void InitABType()
	{
        // Worked example: "1.1.3" loses its dots to give "113", is padded to "1130", and parses as
        // 1130.
        string AB_versionStr = "1.1.3".Replace(".", string.Empty);
        AB_versionStr = AB_versionStr.PadRight(AB_GROUP_PART, '0');
        DEFAULT_AB_VERSION = int.Parse(AB_versionStr);
        if (GetUserABTest())
        {
            // A fresh install reads the default init version, so it only counts as an old user if
            // the _MT_INSTALL flag is set and no init version was ever stored.
            if (GetABInitVersion() != "1.1.3" || (PlayerPrefs.GetInt("_MT_INSTALL", 0) != 0 && !HadSetABVersionBefore()))
            {
                ABGameType = GameModeType.Mode_OldUser;
            }
            else
            {
                // The last six characters of the device UID are parsed as hex and reduced modulo
                // the enum count minus one. With the two current members that divisor is 1, so mod
                // is 0 and the user gets Mode_Default.
                string uid = WJUtils.GetDeviceUID();
                uid = uid.Substring(uid.Length - 6, 6);
                int mod = Convert.ToInt32(uid, 16);
                int typeCount = Enum.GetValues(typeof(GameModeType)).Length - 1;
                mod = typeCount > 0 ? mod % typeCount : 0;
                Debug.Log("##########AB Test uid New User===========modulo=" + typeCount);
                if (mod == 0)
                {
                    ABGameType = GameModeType.Mode_Default;
                }
                else
                {
                    ABGameType = GameModeType.Mode_OldUser;
                }
            }
        }
        else
        {
            ABGameType = GameModeType.Mode_Default;
        }
        
        // The reported version is the base number plus the mode value, e.g. 1130 for Mode_Default
        // and 1131 for Mode_OldUser.
        Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
        Debug.Log("##########AB Test version ========IsOpen: " + GetUserABTest() + "===Version: " + Version_ABTest);
    }
	
	//测试用的 必须确定一个AB之后才能修改测试
	public static void SetTestModeABType(GameModeType type)
	{
		// Relies on DEFAULT_AB_VERSION set by InitABType; called earlier, the base is 0 and the
		// version becomes "0" or "1".
		ABGameType = type;
		Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
	}

    public static void SetUserABTest(bool doTest)
    {
        PlayerPrefs.SetInt(KEY_AB_TEST, doTest ? 1 : 0);
        PlayerPrefs.Save();
    }
	
	public static bool GetUserABTest()
    {
        return PlayerPrefs.GetInt(KEY_AB_TEST, 0) == 1;
    }
	
	public static void SetABInitVersion()
	{
		PlayerPrefs.SetString(KEY_AB_INIT_VERSION, "1.1.3");
		PlayerPrefs.Save();
	}
	
	public static string GetABInitVersion()
	{
		return PlayerPrefs.GetString(KEY_AB_INIT_VERSION, "1.1.3");
	}

    public static bool HadSetABVersionBefore()
    {
        // Unlike GetABInitVersion, this uses an empty default, so it can tell whether the key was
        // ever written.
        return PlayerPrefs.GetString(KEY_AB_INIT_VERSION, string.Empty) != string.Empty;
    }


    ///////////////////////////////////
    /// 每日签到-签到天数
    ///////////////////////////////////
    public static void SetLogin()
    {
        // The date is stored as year-month-day joined by dashes, without zero padding, in the form
        // GetLoginDate and Track_AF_Login split back apart. The first-login date is written only
        // once.
        string strToday = string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        DateTime login = GetLoginDate();
        // 记录第一次游戏日期
        if (!PlayerPrefs.HasKey(KEY_FIRST_LOGIN_DATE))
        {
            PlayerPrefs.SetString(KEY_FIRST_LOGIN_DATE, strToday);
            PlayerPrefs.Save();
        }
        // 日期变为新的一天之后，才能签到
        if ((DateTime.Now.Year >  login.Year) || (DateTime.Now.Month >  login.Month) || (DateTime.Now.Day > login.Day))
        {
            // 设置领奖未领取
            SetLoginAwardGet(false);
            PlayerPrefs.SetInt(KEY_LOGIN_DAYS, GetLoginDays() + 1);
            PlayerPrefs.SetString(KEY_LOGIN_DATE, strToday);
            PlayerPrefs.Save();
        }
    }

    public static DateTime GetLoginDate()
    {
        // Before any sign-in is recorded, the stored default date is parsed, so the first SetLogin
        // always counts as a new day.
        string strLogin = PlayerPrefs.GetString(KEY_LOGIN_DATE, "1970-1-1");
        string[] dateSplit = strLogin.Split(new char[] {'-'});
        return new DateTime(int.Parse(dateSplit[0]), int.Parse(dateSplit[1]), int.Parse(dateSplit[2]));
    }

    public static int GetLoginDays()
    {
        return PlayerPrefs.GetInt(KEY_LOGIN_DAYS, 0);
    }


    ///////////////////////////////////
    /// 每日签到-领取奖励索引
    ///////////////////////////////////
    public static void SetLoginAwardIndex()
    {
        PlayerPrefs.SetInt(KEY_LOGIN_AWARD_INDEX, GetLoginAwardIndex() + 1);
        PlayerPrefs.Save();
    }

    public static int GetLoginAwardIndex()
    {
        return PlayerPrefs.GetInt(KEY_LOGIN_AWARD_INDEX, 0);
    }

    public static void SetLoginAwardGet(bool isGet)
    {
        PlayerPrefs.SetInt(KEY_LOGIN_AWARD_GET, isGet ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool GetLoginAwardGet()
    {
        // No default is given, so a missing key reads 0 and the award counts as not yet claimed.
        return PlayerPrefs.GetInt(KEY_LOGIN_AWARD_GET) == 1;
    }


    ///////////////////////////////
    /// 游戏开始次数
    ///////////////////////////////
    public static void AddTotalPlayTimes()
    {
        PlayerPrefs.SetInt(KEY_TOTAL_PLAY_TIMES, GetTotalPlayTimes() + 1);
        PlayerPrefs.Save();
    }

    public static int GetTotalPlayTimes()
    {
        return PlayerPrefs.GetInt(KEY_TOTAL_PLAY_TIMES, 0);
    }

    public static void AddMTBackgroundPlay(bool reset = false)
    {
        // Passing reset true sets the counter to 0 instead of incrementing it.
        PlayerPrefs.SetInt(KEY_MT_BACKGROUND_PLAY, reset ? 0 : GetMTBackgroundPlay() + 1);
        PlayerPrefs.Save();
    }

    public static int GetMTBackgroundPlay()
    {
        return PlayerPrefs.GetInt(KEY_MT_BACKGROUND_PLAY, 0);
    }


    ///////////////////////////////////
    /// 新手引导
    ///////////////////////////////////
    public static void SetNewGuideFinish()
    {
        PlayerPrefs.SetInt(KEY_NEW_GUIDE, 1);
        PlayerPrefs.Save();
    }

    public static bool GetNewGuideFinish()
    {
        return PlayerPrefs.GetInt(KEY_NEW_GUIDE, 0) == 1;
    }

    public static void SetLevelIndex(int index)
    {
        // Progress only moves forward: an index equal to or below the stored one is ignored and
        // fires no milestone.
        if (index <= GetLevelIndex())
        {
            return;
        }
        PlayerPrefs.SetInt(KEY_LEVEL_INDEX, index);
        PlayerPrefs.Save();
        Track_Level_Achieved();
    }

    public static int GetLevelIndex()
    {
        return PlayerPrefs.GetInt(KEY_LEVEL_INDEX, 0);
    }

    public static void SetLevelData(string json)
    {
        PlayerPrefs.SetString(KEY_LEVEL_DATA, json);
        PlayerPrefs.Save();
    }

    public static string GetLevelData()
    {
        return PlayerPrefs.GetString(KEY_LEVEL_DATA, string.Empty);
    }

    public static void SetLevelLastPlay(int index)
    {
        PlayerPrefs.SetInt(KEY_LEVEL_LAST_PLAY, index);
        PlayerPrefs.Save();
    }

    public static int GetLevelLastPlay()
    {
        return PlayerPrefs.GetInt(KEY_LEVEL_LAST_PLAY, 0);
    }

    // 钥匙
    public static void SetOwnKey(int num)
    {
        // Values above 3 are stored as 3; lower values are stored unchanged.
        if (num > 3)
        {
            num = 3;
        }
        PlayerPrefs.SetInt(KEY_OWN_KEY, num);
        PlayerPrefs.Save();
    }

    public static int GetOwnKey()
    {
        return PlayerPrefs.GetInt(KEY_OWN_KEY, 0);
    }


    // 自定义追踪事件, 留存
    public static void Track_AF_Login()
    {
        string strLogin = PlayerPrefs.GetString(KEY_FIRST_LOGIN_DATE, "1970-1-1");
        string[] dateSplit = strLogin.Split(new char[] { '-' });
        DateTime login = new DateTime(int.Parse(dateSplit[0]), int.Parse(dateSplit[1]), int.Parse(dateSplit[2]));
        // Whole days since first login. Each milestone fires only on exactly day 1, 3 or 7, and a
        // flag key stops it repeating, so a day without a launch never fires.
        int days = (DateTime.Now - login).Days;
        if (days == 1 && PlayerPrefs.GetInt("D1_retained", 0) == 0)
        {
            PlayerPrefs.SetInt("D1_retained", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("D1_retained");
        }
        if (days == 3 && PlayerPrefs.GetInt("D3_retained", 0) == 0)
        {
            PlayerPrefs.SetInt("D3_retained", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("D3_retained");
        }
        if (days == 7 && PlayerPrefs.GetInt("D7_retained", 0) == 0)
        {
            PlayerPrefs.SetInt("D7_retained", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("D7_retained");
        }
    }
    public static void Track_AF_WatchVideoTimes()
    {
        // Called at each rewarded-video start. Each threshold fires once through its flag; the
        // checks use >=, so a threshold is still reached if an earlier count was skipped.
        int watchTimes = PlayerPrefs.GetInt(KEY_WATCH_VIDEO_TIMES, 0) + 1;
        PlayerPrefs.SetInt(KEY_WATCH_VIDEO_TIMES, watchTimes);
        PlayerPrefs.Save();
        if (watchTimes >= 3 && PlayerPrefs.GetInt("watchrewarded_3times", 0) == 0)
        {
            PlayerPrefs.SetInt("watchrewarded_3times", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watchrewarded_3times");
        }
        if (watchTimes >= 5 && PlayerPrefs.GetInt("watchrewarded_5times", 0) == 0)
        {
            PlayerPrefs.SetInt("watchrewarded_5times", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watchrewarded_5times");
        }
        if (watchTimes >= 7 && PlayerPrefs.GetInt("watchrewarded_7times", 0) == 0)
        {
            PlayerPrefs.SetInt("watchrewarded_7times", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watchrewarded_7times");
        }
    }
    public static void Track_Level_Achieved()
    {
        // Milestones compare the one-based level. Jumping from index 10 to 40 gives level 41 and
        // fires the 16 and 37 events in the same call.
        int level = GetLevelIndex() + 1;
        if (level >= 16 && PlayerPrefs.GetInt("lvl16_achieved", 0) == 0)
        {
            PlayerPrefs.SetInt("lvl16_achieved", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("lvl16_achieved");
        }
        if (level >= 37 && PlayerPrefs.GetInt("lvl37_achieved", 0) == 0)
        {
            PlayerPrefs.SetInt("lvl37_achieved", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("lvl37_achieved");
        }
        if (level >= 65 && PlayerPrefs.GetInt("lvl65_achieved", 0) == 0)
        {
            PlayerPrefs.SetInt("lvl65_achieved", 1);
            PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("lvl65_achieved");
        }
    }

    #region 皮肤
    ///
    /// 皮肤使用
    ///
    public static void SetSkinUse(string key)
    {
        PlayerPrefs.SetString(KEY_SKIN_USE, key);
        PlayerPrefs.Save();
    }
    
    public static string GetSkinUse()
    {
        // Audit packages always report the default skin, whatever was saved.
        if (Common.IsAuditPackage())
        {
            return SkinSetting.Instance.DefaultSkin.Key;
        }
        return PlayerPrefs.GetString(KEY_SKIN_USE, SkinSetting.Instance.DefaultSkin.Key);
    }

    ///
    /// 皮肤拥有
    ///
    public static void SetSkinOwn(string json)
    {
        PlayerPrefs.SetString(KEY_SKIN_OWNED, json);
        PlayerPrefs.Save();
        // Changing owned skins also increments the data version.
        SetDataVersion();
    }

    public static string GetSkinOwn()
    {
        return PlayerPrefs.GetString(KEY_SKIN_OWNED, string.Empty);
    }
    #endregion


    ///////////////////////////////////
    /// 转盘记录
    ///////////////////////////////////
    public static void SetTurntablePlayed(int turned = 1)
    {
        // Only a stored value of exactly 1 reads as played; 0 resets it and any other value also
        // reads false.
        PlayerPrefs.SetInt(KEY_TURNTABLE_PLAYED, turned);
        PlayerPrefs.Save();
    }

    public static bool GetTurntablePlayed()
    {
        return PlayerPrefs.GetInt(KEY_TURNTABLE_PLAYED, 0) == 1;
    }


    #region 主题记录
    public static void SetThemeData(string json)
    {
        PlayerPrefs.SetString(KEY_THEME_DATA, json);
        PlayerPrefs.Save();
    }

    public static string GetThemeData()
    {
        return PlayerPrefs.GetString(KEY_THEME_DATA, string.Empty);
    }

    #endregion

    #region 主题使用
    public static void SetThemeUse(string key)
    {
        PlayerPrefs.SetString(KEY_THEME_USE, key);
        PlayerPrefs.Save();
    }

    public static string GetThemeUse()
    {
        // The default theme key comes from ThemeSetting when none has been saved.
        return PlayerPrefs.GetString(KEY_THEME_USE, ThemeSetting.Instance.DefaultTheme.Key);
    }
    #endregion

}
