/*
 * Checks the daily reward window at boot: the small reward plus a second one by video gives 450
 * coins and tracks day 6, and on a later boot the doubled reward without the extra gives 400 more
 * and moves the saved index from 3 to 4.
 */
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void DailyRewardGivesTodayThenASecondByVideoAndSavesTheDay()
    {
        Boot();
        GameData.SetLevelIndex(5);
        GameData.SetLoginAwardIndex();
        Boot();
        Assert.NotNull(Window<UILogin>(EUIName.Login));
        Run("click Btn_GetItSmall", "wait 1", "click Btn_Mask", "wait 1", "click Btn_VideoGet", "wait 3", "click Btn_Mask", "wait 1");
        Assert.Equal(450, GameData.GetCoin());
        Assert.Contains("[track] dailyReward 6 2 300", Printed);
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.Equal(3, GameData.GetLoginAwardIndex());
        Assert.True(GameData.GetLoginAwardGet());
        GameData.SetLoginAwardGet(false);
        Boot();
        Run("click Btn_Double", "wait 1", "click Btn_Mask", "wait 1", "click Btn_NoThanks", "wait 1");
        Assert.Equal(850, GameData.GetCoin());
        Assert.Equal(4, GameData.GetLoginAwardIndex());
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
    }
}
