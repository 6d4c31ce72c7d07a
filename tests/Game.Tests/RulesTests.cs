/*
 * Boots a fresh game for each fact and drives GameData, LevelDataManager, TUtility and the
 * turntable window directly, then reads values back or scans the captured Printed output for
 * events. The rules covered are forward-only level progress with one-time milestones, coin and key
 * counters, per-level play counts, time strings, weighted picks and which prizes the wheel offers.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void LevelIndexMovesForwardAndMilestonesFireOnce()
    {
        Boot();
        // Setting 3 and then 1 leaves 3, because a lower index is ignored.
        GameData.SetLevelIndex(3);
        GameData.SetLevelIndex(1);
        Assert.Equal(3, GameData.GetLevelIndex());
        GameData.SetLevelIndex(15);
        GameData.SetLevelIndex(20);
        // The jump from 20 to 70 crosses two milestones in one call, yet each milestone name must
        // still appear exactly once in Printed.
        GameData.SetLevelIndex(70);
        Assert.Single(Regex.Matches(Printed, "lvl16_achieved"));
        Assert.Single(Regex.Matches(Printed, "lvl37_achieved"));
        Assert.Single(Regex.Matches(Printed, "lvl65_achieved"));
    }

    [Fact]
    public void CoinsKeysAndFirstClearCount()
    {
        Boot();
        GameData.SetCoin(50);
        // SetCoin adds its argument, so 50 then -20 gives 30. With false as the third argument,
        // the 7 replaces the balance instead.
        GameData.SetCoin(-20);
        Assert.Equal(30, GameData.GetCoin());
        GameData.SetCoin(7, null, false);
        Assert.Equal(7, GameData.GetCoin());
        GameData.SetOwnKey(5);
        Assert.Equal(3, GameData.GetOwnKey());
        var levels = LevelDataManager.Instance;
        levels.AddPlayTimes(4);
        levels.AddPlayTimes(4);
        Assert.Equal(0, levels.GetFirstClearTimes(4));
        // The first-clear count freezes at the 2 plays made before SetLevelClear, while the total
        // goes on to 3.
        levels.SetLevelClear(4);
        levels.AddPlayTimes(4);
        Assert.Equal(2, levels.GetFirstClearTimes(4));
        Assert.Equal(3, levels.GetTotalTimes(4));
    }

    [Fact]
    public void TimeFormatsAndWeightedPick()
    {
        Boot();
        // 3725 s is 62 min 5 s, and the minute form does not roll into hours. In the same way,
        // 90061 s (25 h 1 min 1 s) stays 25 hours in the hour form.
        Assert.Equal("62:05", TUtility.GetTimeLED_Min(3725));
        Assert.Equal("25:01:01", TUtility.GetTimeLED_Hour(90061));
        Assert.Equal("1d 01:01:01", TUtility.GetTimeLED_Day(90061));
        Assert.Equal("0d 00:00:00", TUtility.GetTimeLED_Day(-5));
        Assert.Equal("1d", TUtility.GetTimeLED_DayToHour(90061));
        Assert.Equal("01:01:01", TUtility.GetTimeLED_DayToHour(3661));
        var awards = AwardSetting.Instance.Turntable_Coin;
        var picks = Enumerable.Range(0, 2000).Select(_ => TUtility.GetRandomAwardByWeight(awards)).ToList();
        // Over 2000 draws, slot 0 must come up more than three times as often as slot 7. An empty
        // award list must throw rather than return an index.
        Assert.True(picks.Count(i => i == 0) > 3 * picks.Count(i => i == 7));
        Assert.ThrowsAny<Exception>(() => TUtility.GetRandomAwardByWeight(new AwardConfig[0]));
    }

    [Fact]
    public void TurntableOffersASkinOnlyWhileNotOwnedAndOneFreeSpin()
    {
        Boot();
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Ball_Gold", 0, ESkinUnlockTypeMT.None);
        UITurntable wheel = null;
        UIManager.Instance.OpenWindow<UITurntable>(EUIName.Turntable, w => (wheel = w).Open(false));
        Assert.Equal("Ball_Purple", wheel.m_Items[0].m_Config.Skin.Key);
        Assert.True(wheel.Btn_Turn.gameObject.activeSelf);
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Ball_Purple", 0, ESkinUnlockTypeMT.None);
        GameData.SetTurntablePlayed();
        wheel.Open(false);
        // Once Ball_Purple is owned and the free spin is used, the slots must equal the coin table
        // in order, and only the extra-spin button stays visible.
        Assert.Equal(AwardSetting.Instance.Turntable_Coin, wheel.m_Items.Select(i => i.m_Config));
        Assert.True(!wheel.Btn_Turn.gameObject.activeSelf && wheel.Btn_TurnMore.gameObject.activeSelf);
    }
}
