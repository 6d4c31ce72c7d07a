/*
 * Wins the first level, continues into the next, then changes keys, skins and theme progress. It
 * then calls Boot again and checks that every value reads the same afterwards.
 */
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        Boot();
        WinLevel();
        Run("wait 3", "click Btn_ContinueWin", "wait 3", "tap 540 600", "wait 1");
        GameData.SetOwnKey(2);
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Ball_Blue", 0, ESkinUnlockTypeMT.None);
        // The time-limited Ball_Gold, added last, is the skin in use, so after the second Boot it
        // must still be selected and still count as limited.
        SkinManager.Instance.AddSkin(ESkinLimitType.Time, "Ball_Gold", 3600, ESkinUnlockTypeMT.None);
        ThemeManager.Instance.GetTheme("Theme_Forest");
        ThemeManager.Instance.AddProgress(50);
        int coins = GameData.GetCoin();
        Boot();
        Assert.Equal(1, GameData.GetLevelIndex());
        Assert.Equal(1, GameData.GetLevelLastPlay());
        Assert.Equal(1, GameData.GetTotalPlayTimes());
        Assert.Equal(1, LevelDataManager.Instance.GetTotalTimes(0));
        // Level 0 records one play and one first clear, and level 1 a single play.
        Assert.Equal(1, LevelDataManager.Instance.GetFirstClearTimes(0));
        Assert.Equal(1, LevelDataManager.Instance.GetTotalTimes(1));
        Assert.Equal(2, GameData.GetOwnKey());
        Assert.True(coins > 0);
        Assert.Equal(coins, GameData.GetCoin());
        Assert.Equal(ESkinLimitType.Own, SkinManager.Instance.GetSkinData("Ball_Blue").LimitType);
        Assert.Equal("Ball_Gold", GameData.GetSkinUse());
        Assert.True(SkinManager.Instance.CheckUseSkinIsLimited());
        Assert.True(ThemeManager.Instance.CheckThemeOwn("Theme_Forest"));
        Assert.Equal(50, ThemeManager.Instance.CurrentProgressValue);
        Assert.Equal(1, GameManager.Instance.m_CurrentLevel.Index);
    }
}
