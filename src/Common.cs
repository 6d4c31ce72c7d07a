using UnityEngine;

/// <summary>
/// Shared helpers: the package checks, sound by SoundTemplate key, and the banner and
/// interstitial calls.
/// </summary>
public static class Common
{
    public enum AdsPosition
    {
        Bottom,
    }

    #region Package
    /// <summary>
    /// The package made for the Chinese store review.
    /// </summary>
    public static bool IsAuditPackage()
    {
        return GameSetting.PlatformVersion == PlatformVersion.ChineseAudit;
    }

    /// <summary>
    /// The Chinese Android package with the domestic ad networks.
    /// </summary>
    public static bool IsDomesticAdPackage()
    {
        return GameSetting.PlatformVersion == PlatformVersion.ChineseAndroid;
    }

    /// <summary>
    /// The Chinese packages sell nothing.
    /// </summary>
    public static bool IsIapDisabled()
    {
        return IsAuditPackage() || IsDomesticAdPackage();
    }
    #endregion

    #region Sound
    /// <summary>
    /// Plays the SoundTemplate entry of key unless sound effects are muted. A name of several ":"
    /// parts, such as "domino:domino1:domino2", plays one of them at random.
    /// </summary>
    public static void PlaySoundEffect(string key)
    {
        if (WJSound2D.MuteSoundEffect)
            return;
        SoundTemplate tem = SoundTemplate.Tem(key);
        if (tem == null)
        {
            Debug.LogWarning("Sound not found: " + key);
            return;
        }
        string[] names = tem.Name.Split(':');
        // Only a name of several parts draws from Random, so single sounds leave its sequence alone.
        string name = names.Length > 1 ? names[Random.Range(0, names.Length)] : names[0];
        WJSound2D.PlaySoundEffect(name, tem.IsLoop, tem.Volume);
    }

    /// <summary>
    /// Background music loops; the sound player itself honours its mute flag.
    /// </summary>
    public static void PlayBackground(string key)
    {
        SoundTemplate tem = SoundTemplate.Tem(key);
        WJSound2D.PlayBackground(tem.Name, tem.Volume);
    }
    #endregion

    #region Ads
    public static void ShowBanner(AdsPosition position)
    {
        if (GameData.GetNoAds())
            return;
        WJUtils.ShowBanner((int)position);
    }

    public static void ShowInterstitial()
    {
        WJUtils.ShowInterstitial();
    }
    #endregion
}
