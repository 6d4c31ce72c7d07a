/*
 * Boots the application. On awake it sets A/B test state by platform, runs SDK setup in
 * Initialize, starts a coroutine that polls ads consent, adds manager components to this object
 * and loads the UI root if none exists. Focus and pause callbacks then clear and reschedule local
 * notifications and report app activation. GetGDPRFinish stays false until the consent coroutine
 * ends, so other code can check it to know when consent has been read.
 */
using System;
using System.Collections;
using UnityEngine;

public class ApplicationScene : WJApplication
{
    public static bool GetGDPRFinish { get; private set; }

    protected override void SuperOnAwake()
    {
        Debug.unityLogger.logEnabled = false;

        if (GameSetting.AppPlatform == PlatformVersion.International)
        {
            // The initial A/B version is set only when the int stored under _MT_INSTALL is 0, and
            // a missing key also reads as 0; the user A/B flag is set either way.
            if (PlayerPrefs.GetInt("_MT_INSTALL", 0) == 0)
                GameData.SetABInitVersion();
            GameData.SetUserABTest(true);
        }
        else
        {
            GameData.SetUserABTest(false);
        }

        // Runs after the A/B flag has been set in either branch above.
        GameData.InitABType();

        base.SuperOnAwake();
        // Base awake runs first, then the SDK setup in Initialize.
        Initialize();


        // Tracking is stopped right after SDK setup when analytics consent is not recorded as
        // given.
        if (!GameData.GetGDPR_Analytics())
        {
            AppsFlyerEventHelper.StopTracking();
        }


        // The coroutine runs across frames and the code below does not wait for it.
        StartCoroutine(GetGDPRInfo());


        gameObject.AddComponent<AdsManager>();


        gameObject.AddComponent<LevelDataManager>();
        gameObject.AddComponent<SkinManager>();
        gameObject.AddComponent<ThemeManager>();

        GameData.SetLogin();

        Input.multiTouchEnabled = false;

        // The UIRoot prefab is loaded only when UIManager.Instance is null.
        if (UIManager.Instance == null)
        {
            GameObject.Instantiate(Resources.Load("UI/UIRoot"));
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            // Notifications are cleared on both focus gain and focus loss.
            WJUtils.ClearAllLocalNotifications();
            Debug.Log(string.Format("ApplicationScene--------进入前台 {0}", DateTime.Now));
        }
        else
        {
            // On focus loss the three notifications are rebuilt from the notify:nextday,
            // notify:thirdday and notify:fourthday message templates.
            WJUtils.ClearAllLocalNotifications();
            WJUtils.AddCommonLocalNotifications(MessageTemplate.Tem("notify:nextday").Text, MessageTemplate.Tem("notify:thirdday").Text, MessageTemplate.Tem("notify:fourthday").Text);
            Debug.Log(string.Format("ApplicationScene--------进入后台 {0}", DateTime.Now));
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Reports activation only when called with false, that is, when the app is not paused.
        if (pauseStatus == false)
        {
            FacebookEventHelper.TrackAppActivateEvent();
        }
    }

    void Initialize()
    {

        WJUtils.Start("com.solnedor.rollingdomino.mz", "YOUR_CLIENT_KEY", true);

        // Domestic ad packages force the language in the TORVILOR setting asset to Chinese.
        if (Common.IsDomesticAdPackage())
        {
            TORVILOR.SettingReader.ScriptableObject.Language = SystemLanguage.Chinese;
        }

        Social.localUser.Authenticate(success =>
        {
            Debug.Log("*** Authenticate: success = " + success);
        });

        MagicTavernHelper.Init("YOUR_APP_ID", "YOUR_APP_KEY");
        MagicTavernHelper.TriggerAppStartEvent();
        AppsFlyerEventHelper.Init(string.Empty, "com.solnedor.rollingdomino.mz");

        CrossPromoView.Init();

        IapManager.Init();
        // Routes purchase failures reported by WJUtils to the shop handler.
        WJUtils.OnIapFail += ShopManager.OnShopPurchaseFail;
        WJUtils.SetTorvilorNativeAndroidVersion((int)WJUtils.TorvilorAndroid.Version_3_2_6);
        ModooAdTracker.Init();
    }

    /// <summary>
    /// Reads ads consent once, then re-reads while it is NONE, at most three more times and half a
    /// second apart. Example: NONE first and NO_USER_CONSENT on the second read ends the loop after
    /// one 0.5 second wait.
    /// </summary>
    IEnumerator GetGDPRInfo()
    {
        GetGDPRFinish = false;
        int requestTimes = 0;
        var status = WJUtils.GetGDPRAdsConsent();
        while (status == WJUtils.GDPRConsentStatus.NONE && requestTimes < 3)
        {
            status = WJUtils.GetGDPRAdsConsent();
            requestTimes++;
            yield return new WaitForSeconds(0.5f);
        }

        // Only an explicit NO_USER_CONSENT marks the user as EU. A status still NONE after the
        // retries falls into the else branch.
        if (status == WJUtils.GDPRConsentStatus.NO_USER_CONSENT)
        {
            GDPRChecked = false;
            Debug.Log("===========GDPR User=====");
            GameData.SetGDPR_EUUser(1);
        }
        else
        {
            GDPRChecked = true;
        }

        GetGDPRFinish = true;
    }


    /// <summary>
    /// Static, so it is shared by all instances; it is set only by GetGDPRInfo.
    /// </summary>
    static bool GDPRChecked = false;
}
