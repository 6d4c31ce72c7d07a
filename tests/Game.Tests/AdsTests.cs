/*
 * Drives the ads flow through boot, typed player commands and direct AdsManager calls, then checks
 * the printed ads and tracking lines. The first case walks a session past the saved level and
 * login gates, so cross-promotion, interstitial cooldown, an unfilled rewarded video, a paid skip
 * and an offline interstitial each leave their own line. The second calls ShowInsertAds and
 * ShowRewardAds directly to check the level gate, the no-ads switch and how often the close and
 * reward callbacks run.
 */
using System.Text.RegularExpressions;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void InterstitialsVideosBannerAndCrossPromotion()
    {
        Boot();
        GameData.SetLevelIndex(5);
        GameData.SetLoginAwardGet(true);
        GameData.AddTotalPlayTimes();
        // A second boot makes the next start read the level, login and play-count values saved in
        // between.
        Boot();
        Assert.Contains("[ads] crosspromo shown", Printed);
        Run("tap 540 600", "wait 7", "click Btn_Return", "wait 0.1", "tap 540 600", "click Btn_Return");
        Assert.Contains("[ads] crosspromo hidden", Printed);
        Assert.Contains("[track] ads interstitial 2 6\n", Printed);
        // Of the two returns a moment apart, one interstitial is shown and the other is refused
        // with a Cooldown reason.
        Assert.Contains("[track] ads interstitial 3 6 Cooldown", Printed);
        Run("tap 540 600", "ads nofill", "wait 5.1", "click Btn_Skip");
        Assert.Contains("[track] ads rewardedVideo 3 1 NotReady", Printed);
        Assert.NotNull(Window<UIFloatingTips>(EUIName.FloatingTips));
        Run("ads on", "click Btn_Skip", "wait 0.1");
        Assert.Contains("[track] ads rewardedVideo 2 1\n", Printed);
        Assert.Equal(6, GameData.GetLevelIndex());
        Run("wait 5", "tap 540 600", "net off", "click Btn_Return");
        Assert.Contains("[track] ads interstitial 3 6 NetworkNotReachable", Printed);
        // Banner lines are counted before HideAds, so that one more must appear within 2.1 s
        // afterwards.
        int banners = Regex.Matches(Printed, "banner shown").Count;
        WJUtils.HideAds();
        Run("wait 2.1");
        Assert.Equal(banners + 1, Regex.Matches(Printed, "banner shown").Count);
    }

    [Fact]
    public void GatesAndHandlersRunOnce()
    {
        Boot();
        int closes = 0, a = 0, b = 0;
        GameData.SetLevelIndex(4);
        // Level index 4 is below the gate, so the call returns false and nothing mentioning
        // interstitial is printed.
        Assert.False(AdsManager.ShowInsertAds(AdsManager.EInserType.GameFail, null, () => closes++));
        Assert.DoesNotContain("interstitial", Printed);
        GameData.SetLevelIndex(5);
        GameData.SetGDPR_ADS(false);
        Assert.True(AdsManager.ShowInsertAds(AdsManager.EInserType.GameFail, null, () => closes++));
        Run("wait 0.1");
        Assert.True(AdsManager.ShowInsertAds(AdsManager.EInserType.GameSuccess));
        Run("wait 0.1", "ads nofill");
        // Only one close has been counted across the two GameFail calls that passed a callback.
        Assert.Equal(1, closes);
        Assert.Contains("[track] ads interstitial 2 7\n", Printed);
        Assert.False(AdsManager.ShowInsertAds(AdsManager.EInserType.GameFail));
        Assert.Contains("[track] ads interstitial 3 7 NotReady", Printed);
        Run("ads on");
        GameData.SetNoAds(true);
        Assert.False(AdsManager.ShowInsertAds(AdsManager.EInserType.GameFail));
        // Two shown interstitials and a single refusal in all: with NoAds set, the last call
        // returns false and prints neither.
        Assert.Equal(2, Regex.Matches(Printed, "\\[ads\\] interstitial").Count);
        Assert.Single(Regex.Matches(Printed, "interstitial 3"));
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.KeyGet, null, s => a++);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.LoginDouble, null, s => b += s ? 1 : 10);
        Run("wait 0.1");
        // KeyGet's handler has not run 0.1 s later, while LoginDouble's ran exactly once with true
        // (1, not 10 or 11).
        Assert.Equal(0, a);
        Assert.Equal(1, b);
    }
}
