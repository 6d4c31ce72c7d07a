// Stand-in for the company SDK (WJUtils): start, native actions, remote config, consent, device, sharing, notifications.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The company SDK's entry points. Each call prints one line of what the native side would do
/// (see the other parts of this class for ads and the store).
/// </summary>
public static partial class WJUtils
{
    public enum TorvilorAndroid
    {
        Version_3_2_6 = 326,
    }

    /// <summary>Native actions; CallAction_Retstr answers them from the remote config by name.</summary>
    public enum Action
    {
        GetFiveStarsRate,
    }

    public enum GDPRConsentStatus
    {
        NONE,
        NO_USER_CONSENT,
        PERSONALIZED,
        NON_PERSONALIZED,
    }

    const string DeviceUidKey = "standin_device_uid";

    static bool consentSet;
    static bool consentGiven;

    /// <summary>Starts the SDK (and the Facebook SDK it carries). Prints "[sdk] start".</summary>
    public static void Start(string appId, string clientKey, bool debug)
    {
        Facebook.Unity.FB.IsInitialized = true;
        SdkOut.Print("sdk", "start");
    }

    /// <summary>Prints "[sdk] native version &lt;n&gt;".</summary>
    public static void SetTorvilorNativeAndroidVersion(int version)
    {
        SdkOut.Print("sdk", "native", "version", version);
    }

    /// <summary>A native action without answer. Prints "[sdk] action &lt;n&gt;" (and its argument when not empty).</summary>
    public static void CallAction_Void(int action, string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            SdkOut.Print("sdk", "action", action);
        }
        else
        {
            SdkOut.Print("sdk", "action", action, param);
        }
    }

    /// <summary>
    /// A native action with a text answer: the JSON value under the action's name in the remote config
    /// file (SdkStandIn.RemoteConfigPath), or an empty text when the file or the name is not there.
    /// </summary>
    public static string CallAction_Retstr(int action, string param)
    {
        string name = ((Action)action).ToString();
        string path = SdkStandIn.RemoteConfigPath;
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return string.Empty;
        }
        using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement value;
            if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty(name, out value))
            {
                return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Not an EU user: PERSONALIZED. An EU user (SdkStandIn.EuUser): NO_USER_CONSENT until
    /// setGDPRAdsConsent was called, then PERSONALIZED or NON_PERSONALIZED.
    /// </summary>
    public static GDPRConsentStatus GetGDPRAdsConsent()
    {
        if (!SdkStandIn.EuUser)
        {
            return GDPRConsentStatus.PERSONALIZED;
        }
        if (!consentSet)
        {
            return GDPRConsentStatus.NO_USER_CONSENT;
        }
        return consentGiven ? GDPRConsentStatus.PERSONALIZED : GDPRConsentStatus.NON_PERSONALIZED;
    }

    /// <summary>Passes the ads consent to the ad networks. Prints "[ads] consent 1|0".</summary>
    public static void setGDPRAdsConsent(bool consent)
    {
        consentSet = true;
        consentGiven = consent;
        SdkOut.Print("ads", "consent", consent ? 1 : 0);
    }

    /// <summary>A stable 32-digit hex id, made once and kept in PlayerPrefs.</summary>
    public static string GetDeviceUID()
    {
        string uid = PlayerPrefs.GetString(DeviceUidKey, string.Empty);
        if (uid.Length != 32)
        {
            uid = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(DeviceUidKey, uid);
            PlayerPrefs.Save();
        }
        return uid;
    }

    /// <summary>The device model (SdkStandIn.DeviceType, "Android" unless set).</summary>
    public static string GetDeviceType()
    {
        return SdkStandIn.DeviceType;
    }

    public static bool IsNetworkAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>Prints "[vibrate] &lt;intensity&gt;".</summary>
    public static void PlayUIImpactFeedback(int intensity)
    {
        SdkOut.Print("vibrate", intensity);
    }

    /// <summary>The first object named so under root (depth first, inactive ones too), or null.</summary>
    public static GameObject FindGameObjectByNameInAllChildren(GameObject root, string name)
    {
        if (root == null)
        {
            return null;
        }
        Transform parent = root.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindGameObjectByNameInAllChildren(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>Prints "[url] &lt;url&gt;".</summary>
    public static void OpenURL(string url, bool inApp = false)
    {
        SdkOut.Print("url", url);
    }

    /// <summary>Opens the share sheet. Prints "[share] &lt;imagePath&gt; &lt;text&gt;".</summary>
    public static void SharePhoto(string imagePath, string text, string url)
    {
        SdkOut.Print("share", imagePath, text);
    }

    /// <summary>A native message box. Prints "[sdk] message &lt;text&gt;".</summary>
    public static void ShowMessageBox(string message)
    {
        SdkOut.Print("sdk", "message", message);
    }

    /// <summary>The first rating prompt. Prints "[rate] &lt;url&gt;".</summary>
    public static void FirstTimeRating(string title, string message, string url)
    {
        SdkOut.Print("rate", url);
    }

    /// <summary>Asks for the notification permission. Prints "[notify] register".</summary>
    public static void RegisterNotification()
    {
        SdkOut.Print("notify", "register");
    }

    /// <summary>Prints "[notify] clear".</summary>
    public static void ClearAllLocalNotifications()
    {
        SdkOut.Print("notify", "clear");
    }

    /// <summary>Schedules the reminders for the next, third and fourth day. Prints "[notify] add &lt;t1&gt; &lt;t2&gt; &lt;t3&gt;".</summary>
    public static void AddCommonLocalNotifications(string nextDay, string thirdDay, string fourthDay)
    {
        SdkOut.Print("notify", "add", nextDay, thirdDay, fourthDay);
    }

    /// <summary>Reads a file under Application.streamingAssetsPath.</summary>
    public static string ReadStreamingAssetsFileAllText(string relativePath)
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, relativePath));
    }

    /// <summary>The native caches folder (a "Caches" folder under the persistent data path), ending in '/'.</summary>
    public static string GetCachesFolderPath(string subFolder)
    {
        string path = Path.Combine(Application.persistentDataPath, "Caches");
        if (!string.IsNullOrEmpty(subFolder))
        {
            path = Path.Combine(path, subFolder);
        }
        return path.Replace('\\', '/').TrimEnd('/') + "/";
    }

    internal static void ResetState()
    {
        consentSet = false;
        consentGiven = false;
        ResetAds();
        ResetStore();
    }
}
