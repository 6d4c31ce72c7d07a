/*
 * Routes all ad requests and ad-SDK callbacks through static state and instance event handlers.
 * Game code calls ShowInsertAds or ShowRewardAds. These run gating checks, remember the placement
 * and the caller's callbacks in static fields, and ask the WJUtils/Common wrappers to play an ad.
 * Awake subscribes the instance to the WJUtils start, close and click events. The handlers then
 * read that stored placement to label RenveVanHelper tracking calls, invoke the stored callbacks
 * once, and clear them. Interstitial cooldown is measured against Time_Last_InsertAds, which the
 * start and close handlers update.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TORVILOR;

public class AdsManager : MonoBehaviour
{
    public static bool ShowAdsOnSceneLoaded;
    #region ads
    #region 类型设置
    public enum EAdsType
    {
        interstitial,
        rewardedVideo,
        banner,
    }
    public enum EActionType
    {
        /// <summary>
        /// These values are cast to int and sent as the action code in tracking calls: Play is 1,
        /// so Finish is 2, Fail is 3 and Click is 4.
        /// </summary>
        Play = 1,  //播放(api:loaded)
        Finish,  //成功获取(api:ready)
        Fail,  //播放失败(api:failedToLoad)
        Click  //点击
    }

    /// <summary>
    /// The numeric values are sent as the placement id with every interstitial tracking call, so
    /// renumbering them changes what is reported.
    /// </summary>
    public enum EInserType//广告位，对应后台的插屏，
    {
        GameReplay = 2,
        GameSuccess = 5,
        InGameReturn = 6,
        GameFail = 7,
    }

    public enum ERewardVideoType//广告位，对应后台的激励视频，
    {
        InGameSkip = 1,   // 游戏中跳过
        FailSkip = 2,  //失败跳关 
        ShopDiamond = 3, //购买钻石
        OverDoubleDiamond = 4, //结束界面双倍钻石
        OverOpenChest = 5, //结束界面开宝箱
        OverTurntable = 6, //结束界面转盘
        TurntableTurnMore = 7, //转盘额外转
        SmalLevelRevive = 8, //小关卡卡住复活
        KeyGet = 9, //获得钥匙
        LoginDouble = 10, //签到双倍
        LoginVideoGet = 11, //签到观看视频领取
        OverThemeGet = 12, //过关视频奖励主题
        UIThemeGet = 13    //主题界面观看视频获得主题
    }
    #endregion
    /// <summary>
    /// Minimum number of seconds between interstitials, compared with realtimeSinceStartup minus
    /// Time_Last_InsertAds; Awake may raise it.
    /// </summary>
    private static float ADS_CD_INSERT = 10;
    private static float ADS_CD_INSERT_BACK = 300;
    private static EInserType m_InsertType;
    /// <summary>
    /// Holds seconds since app start and begins at 0. With the 10 second cooldown and both consents
    /// on, a request at 8s gives 8 - 0 &lt; 10 and is rejected as Cooldown.
    /// </summary>
    public static float Time_Last_InsertAds;

    #region 奖励视频控制
    /// <summary>
    /// Last requested reward placement; the callbacks and click tracking read it, so a newer
    /// request relabels events of one still playing.
    /// </summary>
    private static ERewardVideoType m_RewardVideoType;
    /// <summary>
    /// One-shot callbacks: the start and close handlers invoke them at most once and then null
    /// them, so each request must supply fresh ones.
    /// </summary>
    private static System.Action RewardStartHandle;
    private static System.Action<bool> RewardCloseHandle;
    #endregion

    #region
    private static System.Action InsertStartHandle;
    private static System.Action InsertCloseHandle;
    #endregion

    #endregion
    void Awake()
    {
        // SDK events arrive on this instance, but the handlers only touch static fields, so they
        // depend on ShowInsertAds/ShowRewardAds having stored the placement and callbacks first.
        WJUtils.onInterstitialStart += OnInserAdsStart;
        WJUtils.onInterstitialStop += OnInserAdsClose;
        WJUtils.OnGetFreeRewardVideoStart += OnRewardAdsStart;
        WJUtils.OnGetFreeRewardVideoClose += OnRewardAdsClose;
        WJUtils.onAdsClick += OnAdsClick;

        if (GameSetting.AppPlatform != PlatformVersion.International)
        {
            // Platforms other than International get a 20 second interstitial cooldown instead of 10.
            ADS_CD_INSERT = 20;
        }
    }

    #region 调用接口
    /// <summary>
    /// Returns true only when an interstitial was actually asked to show. The checks run in order:
    /// no-ads purchase, level below 5, cooldown, no network, SDK not ready. The first two exit
    /// silently; the rest are tracked as failures.
    /// </summary>
    public static bool ShowInsertAds(EInserType type, System.Action onInsertStart = null, System.Action onInsertClose = null)
    {
        if (GameData.GetNoAds())
        {
            return false;
        }
        if (GameData.GetLevelIndex() < 5)
        {
            return false;
        }
        // Placement and callbacks are stored before the remaining checks, so a rejected request
        // still replaces whatever a previous request left behind.
        m_InsertType = type;
        InsertStartHandle = onInsertStart;
        InsertCloseHandle = onInsertClose;
        // The cooldown is enforced only when both the ads and the analytics consent flags are on;
        // with either one off, interstitials may follow back to back.
        if (Time.realtimeSinceStartup - Time_Last_InsertAds < ADS_CD_INSERT && (GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics()))
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.Cooldown);
            return false;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
            return false;
        }
        if (WJUtils.IsInterstitialReady())
        {
            Debug.Log("$$$$$===ShowInsertAds= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
            Common.ShowInterstitial();
        }
        else
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Fail, (int)m_InsertType, RenveVanHelper.ADS_FAILED.NotReady);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true only when the video starts playing. On no network or not-ready it calls
    /// onOpenMsg, shows a localized floating tip and tracks a failure; the stored callbacks then
    /// stay pending until the next request replaces them.
    /// </summary>
    public static bool ShowRewardAds(ERewardVideoType type, System.Action onRewardStart, System.Action<bool> onRewardClose, System.Action onOpenMsg = null, System.Action onCoseMsg = null)
    {
        m_RewardVideoType = type;
        RewardStartHandle = onRewardStart;
        RewardCloseHandle = onRewardClose;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (onOpenMsg != null)
            {
                onOpenMsg();
            }
            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1030"));
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NetworkNotReachable);
        }
        else if (WJUtils.IsGetFreeRewardVideoReady(false, string.Empty))
        {
            // The placement enum name is passed as the string identifying this reward video to the
            // SDK wrapper.
            WJUtils.PlayGetFreeRewardVideo(type.ToString(), true);
            return true;
        }
        else
        {
            if (onOpenMsg != null)
            {
                onOpenMsg();
            }
            UIManager.Instance.CreatFloatingTips(LocalizationSetting.Instance.GetString("1032"));
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.NotReady);
        }
        return false;
    }
    #endregion

    #region delegate
    /// <summary>
    /// Tracks Play for the stored placement, fires the caller's start callback once, and starts the
    /// cooldown clock.
    /// </summary>
    void OnInserAdsStart()
    {
        RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Play, (int)m_InsertType);
        Debug.Log("$$$$$===OnInserAdsStart= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
        if (InsertStartHandle != null)
        {
            InsertStartHandle();
        }
        InsertStartHandle = null;
        // The timestamp is set again on close, so the cooldown effectively counts from when the ad
        // was dismissed.
        Time_Last_InsertAds = Time.realtimeSinceStartup;
    }
    void OnInserAdsClose()
    {
        RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Finish, (int)m_InsertType);
        Debug.Log("$$$$$===OnInserAdsClose= " + m_InsertType + "===" + Time.realtimeSinceStartup + "==Time_Last_InsertAds=" + Time_Last_InsertAds);
        if (InsertCloseHandle != null)
        {
            InsertCloseHandle();
        }
        InsertCloseHandle = null;
        Time_Last_InsertAds = Time.realtimeSinceStartup;
    }

    void OnRewardAdsStart(string getFreeLockKey, int rewarded)
    {
        RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Play, (int)m_RewardVideoType);
        GameData.Track_AF_WatchVideoTimes();
        if (RewardStartHandle != null)
        {
            RewardStartHandle();
        }
        RewardStartHandle = null;
        Debug.Log("$$$$$===OnRewardAdsStart: " + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
    }
    void OnRewardAdsClose(string getFreeLockKey, int rewarded)
    {
        // Whether the reward is granted depends on the SDK's unlock state for the returned key,
        // not on the rewarded int; the same bool goes to tracking and to the caller.
        var rewardSucceed = WJUtils.IsGetFreeUnlocked(getFreeLockKey);
        if (rewardSucceed)
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Finish, (int)m_RewardVideoType);
        }
        else
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Fail, (int)m_RewardVideoType, RenveVanHelper.ADS_FAILED.UserCancel);
        }
        if (RewardCloseHandle != null)
        {
            RewardCloseHandle(rewardSucceed);
        }
        RewardCloseHandle = null;
        Debug.Log("$$$$$===OnRewardAdsClose: " + getFreeLockKey + "===" + WJUtils.IsGetFreeUnlocked(getFreeLockKey) + Time.realtimeSinceStartup + "===" + Time_Last_InsertAds);
    }
    /// <summary>
    /// Action 1 is a banner click, 2 an interstitial click, 3 a rewarded click; any other value is
    /// only logged.
    /// </summary>
    void OnAdsClick(int action)
    {
        Debug.Log("$$$$$===OnAdsClick: " + action);
        if (action == 1)
        {
            RenveVanHelper.TrackADS(EAdsType.banner.ToString(), (int)EActionType.Click, 1);
            EventTrackingHelper.TrackEvent("click banner");
        }
        else if (action == 2)
        {
            RenveVanHelper.TrackADS(EAdsType.interstitial.ToString(), (int)EActionType.Click, (int)m_InsertType);
            EventTrackingHelper.TrackEvent("click inter");
        }
        else if (action == 3)
        {
            RenveVanHelper.TrackADS(EAdsType.rewardedVideo.ToString(), (int)EActionType.Click, (int)m_RewardVideoType);
            EventTrackingHelper.TrackEvent("click rewarded");
        }
    }
    #endregion
}
