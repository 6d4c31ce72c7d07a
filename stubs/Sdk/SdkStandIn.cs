// Stand-in for the outside SDKs: the settings of the service stand-ins and their reset for tests.
using System;
using System.IO;

/// <summary>
/// Settings of the service stand-ins in this assembly. Each starts from its environment variable;
/// tests may set the properties directly and call <see cref="Reset"/> between runs.
/// </summary>
public static class SdkStandIn
{
    static SdkStandIn()
    {
        ReadSettings();
    }

    /// <summary>An EU user who has not given consent (env STANDIN_EU_USER=1); otherwise not an EU user.</summary>
    public static bool EuUser { get; set; }

    /// <summary>What WJUtils.GetDeviceType answers (env STANDIN_DEVICE_TYPE, default "Android").</summary>
    public static string DeviceType { get; set; }

    /// <summary>The remote config file (env STANDIN_REMOTE_CONFIG, default remote-config.json next to the program).</summary>
    public static string RemoteConfigPath { get; set; }

    /// <summary>Tests only: the store answers purchases and restores as paid (code 0). Nothing else sets it.</summary>
    public static bool AnswerPaidForTests { get; set; }

    /// <summary>Set by AppsFlyerEventHelper.StopTracking: the tracking stand-ins print nothing more.</summary>
    public static bool TrackingStopped { get; internal set; }

    /// <summary>
    /// Tests: read the settings from the environment again, answer unpaid, and forget every SDK state
    /// (started SDK, tracking stopped, banner, removed ads, unlocked rewards, consent, event handlers,
    /// cross promotion, the TORVILOR settings asset).
    /// </summary>
    public static void Reset()
    {
        ReadSettings();
        AnswerPaidForTests = false;
        TrackingStopped = false;
        Facebook.Unity.FB.IsInitialized = false;
        WJUtils.ResetState();
        AppsFlyerTrackerCallbacks.receiptValidateDelegate = null;
        CrossPromoView._instance = null;
        TORVILOR.SettingReader.Forget();
    }

    static void ReadSettings()
    {
        EuUser = Environment.GetEnvironmentVariable("STANDIN_EU_USER") == "1";
        string deviceType = Environment.GetEnvironmentVariable("STANDIN_DEVICE_TYPE");
        DeviceType = string.IsNullOrEmpty(deviceType) ? "Android" : deviceType;
        string configPath = Environment.GetEnvironmentVariable("STANDIN_REMOTE_CONFIG");
        RemoteConfigPath = string.IsNullOrEmpty(configPath)
            ? Path.Combine(AppContext.BaseDirectory, "remote-config.json")
            : configPath;
    }
}
