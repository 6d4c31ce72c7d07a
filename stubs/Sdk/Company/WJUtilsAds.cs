// Stand-in for the company SDK (WJUtils): banner, interstitial and rewarded video ads.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class WJUtils
{
    /// <summary>An interstitial started (raised on the frame after ShowInterstitial).</summary>
    public static event System.Action onInterstitialStart;
    /// <summary>An interstitial closed (raised on the frame after its start).</summary>
    public static event System.Action onInterstitialStop;
    /// <summary>A rewarded video started: (lock key, 1).</summary>
    public static event System.Action<string, int> OnGetFreeRewardVideoStart;
    /// <summary>A rewarded video closed: (lock key, 1); the key is unlocked when it was watched to its end.</summary>
    public static event System.Action<string, int> OnGetFreeRewardVideoClose;
    /// <summary>An ad was clicked: 1 banner, 2 interstitial, 3 rewarded video (the stand-in never clicks).</summary>
    public static event System.Action<int> onAdsClick;

    static bool bannerVisible;
    static bool adsRemoved;
    static readonly HashSet<string> unlockedKeys = new HashSet<string>();

    /// <summary>Whether an interstitial can be shown: the ads fill (StandIn.AdsFill) and ads are not removed.</summary>
    public static bool IsInterstitialReady()
    {
        return StandIn.AdsFill && !adsRemoved;
    }

    /// <summary>Whether a rewarded video can be played: the ads fill (StandIn.AdsFill).</summary>
    public static bool IsGetFreeRewardVideoReady(bool showTips, string getFreeLockKey)
    {
        return StandIn.AdsFill;
    }

    /// <summary>
    /// Plays a rewarded video to its end. Prints "[ads] rewarded &lt;key&gt;", then raises
    /// OnGetFreeRewardVideoStart(key, 1) on the next frame and, with the key unlocked,
    /// OnGetFreeRewardVideoClose(key, 1) on the frame after. Not ready: prints
    /// "[ads] rewarded &lt;key&gt; notready" and raises nothing.
    /// </summary>
    public static void PlayGetFreeRewardVideo(string getFreeLockKey, bool showTips)
    {
        if (!IsGetFreeRewardVideoReady(showTips, getFreeLockKey))
        {
            SdkOut.Print("ads", "rewarded", getFreeLockKey, "notready");
            return;
        }
        unlockedKeys.Remove(getFreeLockKey);
        SdkOut.Print("ads", "rewarded", getFreeLockKey);
        SdkRunner.OnNextFrames(
            () =>
            {
                if (OnGetFreeRewardVideoStart != null)
                {
                    OnGetFreeRewardVideoStart(getFreeLockKey, 1);
                }
            },
            () =>
            {
                unlockedKeys.Add(getFreeLockKey);
                if (OnGetFreeRewardVideoClose != null)
                {
                    OnGetFreeRewardVideoClose(getFreeLockKey, 1);
                }
            });
    }

    /// <summary>Whether the last rewarded video played for this key was watched to its end.</summary>
    public static bool IsGetFreeUnlocked(string getFreeLockKey)
    {
        return getFreeLockKey != null && unlockedKeys.Contains(getFreeLockKey);
    }

    /// <summary>
    /// Shows an interstitial. Prints "[ads] interstitial", then raises onInterstitialStart on the next
    /// frame and onInterstitialStop on the frame after. Not ready: prints "[ads] interstitial notready".
    /// </summary>
    public static void ShowInterstitial()
    {
        if (!IsInterstitialReady())
        {
            SdkOut.Print("ads", "interstitial", "notready");
            return;
        }
        SdkOut.Print("ads", "interstitial");
        SdkRunner.OnNextFrames(
            () =>
            {
                if (onInterstitialStart != null)
                {
                    onInterstitialStart();
                }
            },
            () =>
            {
                if (onInterstitialStop != null)
                {
                    onInterstitialStop();
                }
            });
    }

    /// <summary>
    /// Shows the banner at a position (the caller's position number). Prints
    /// "[ads] banner shown &lt;position&gt;" when it was hidden; nothing once ads are removed.
    /// </summary>
    public static void ShowBanner(int position)
    {
        if (adsRemoved || bannerVisible)
        {
            return;
        }
        bannerVisible = true;
        SdkOut.Print("ads", "banner", "shown", position);
    }

    /// <summary>Whether the banner is showing.</summary>
    public static bool IsAdsVisible()
    {
        return bannerVisible;
    }

    /// <summary>Hides the banner. Prints "[ads] banner hidden" when it was showing.</summary>
    public static void HideAds()
    {
        if (!bannerVisible)
        {
            return;
        }
        bannerVisible = false;
        SdkOut.Print("ads", "banner", "hidden");
    }

    /// <summary>Takes the banner away. Prints "[ads] banner removed" when it was showing.</summary>
    public static void RemoveAds()
    {
        if (!bannerVisible)
        {
            return;
        }
        bannerVisible = false;
        SdkOut.Print("ads", "banner", "removed");
    }

    /// <summary>
    /// With true, the SDK shows no more banners or interstitials (rewarded videos still play).
    /// Prints "[ads] removed 1|0" when it changes.
    /// </summary>
    public static void SetAdsRemoved(bool removed)
    {
        if (adsRemoved == removed)
        {
            return;
        }
        adsRemoved = removed;
        if (removed)
        {
            bannerVisible = false;
        }
        SdkOut.Print("ads", "removed", removed ? 1 : 0);
    }

    static void ResetAds()
    {
        bannerVisible = false;
        adsRemoved = false;
        unlockedKeys.Clear();
        onInterstitialStart = null;
        onInterstitialStop = null;
        OnGetFreeRewardVideoStart = null;
        OnGetFreeRewardVideoClose = null;
        onAdsClick = null;
    }
}
