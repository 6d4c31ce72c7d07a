/*
 * Wins and loses levels in a row and checks the result screen: which offer shows on each win, the
 * purchase, share and rate prompts, the diamond multipliers and skipping a lost level.
 */
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    [Fact]
    public void WinOffersRotateAndPromptsComeOnTheirLevels()
    {
        Boot();
        WinLevel();
        var over = Window<UIGameOver>(EUIName.GameOver);
        // The first win credits 20 coins and offers the chest.
        Assert.Equal(20, GameData.GetCoin());
        Assert.True(over.Btn_OpenChest.gameObject.activeSelf);
        over.ButtonEvent_NoAds();
        Run("click Btn_Share", "click Btn_Rate", "wait 0.1");
        Assert.Contains("[store] purchase", Printed);
        // A store purchase is started, yet NoAds is still off by then.
        Assert.False(GameData.GetNoAds());
        Assert.Contains("[share] ", Printed);
        Assert.Contains("[url] market://", Printed);
        Run("wait 3", "click Btn_ContinueWin", "tap 540 600", "wait 0.5", "trigger Domino1 Key");
        WinLevel();
        Assert.True(Window<UIGameOver>(EUIName.GameOver).Btn_Turntable.gameObject.activeSelf);
        // The key triggered during the second level sets the saved count to 1, and that win offers
        // the turntable.
        Assert.Equal(1, GameData.GetOwnKey());
        Assert.Contains("[notify] register", Printed);
        Run("wait 3", "click Btn_ContinueWin");
        WinLevel();
        Assert.Contains("\"Bomb Expert!\"", Show());
        Assert.True(Window<UIGameOver>(EUIName.GameOver).Btn_OpenChest.gameObject.activeSelf);
        // The third win shows Bomb Expert! and the chest again, with no rating prompt; it comes on
        // the fourth win, at level index 3.
        Assert.DoesNotContain("[rate]", Printed);
        Run("wait 3", "click Btn_ContinueWin");
        WinLevel();
        Assert.Contains("[rate]", Printed);
        Assert.Equal(4, GameManager.Instance.m_CurrentLevel.Index + 1);
    }

    [Fact]
    public void TwentyEightDiamondsOfferTenTimes()
    {
        Boot();
        GameData.SetLevelIndex(3);
        GameData.SetLoginAwardGet(true);
        Boot();
        Run("tap 540 600", "wait 0.5", "drag 540 500 540 300", "wait 0.1", "hit PlayerBall Domino1");
        for (int i = 1; i <= 8; i++) Run("trigger Domino1 Diamond" + i);
        Run("hit Domino1 Domino2", "wait 0.2", "hit Domino2 Domino3", "wait 5");
        Assert.Contains("Btn_MoreDiamond/Label_MoreDiamond \"+280\"", Show());
        Run("click Btn_MoreDiamond", "wait 1");
        // 28 diamonds collected plus the ten-times offer's 280.
        Assert.Equal(28 + 280, GameData.GetCoin());
    }

    [Fact]
    public void BonusPaysFiveTimesAndALossCanBeSkipped()
    {
        Boot();
        GameData.SetLevelIndex(5);
        GameData.SetLoginAwardGet(true);
        Boot();
        WinLevel();
        var over = Window<UIGameOver>(EUIName.GameOver);
        Assert.True(over.Btn_MoreDiamond_Bonus.gameObject.activeSelf && !over.Btn_MoreDiamond.gameObject.activeSelf);
        Run("click Btn_MoreDiamond_Bonus", "wait 0.7");
        // From level index 5 the bonus button replaces the plain one and pays five times the
        // 20-coin win, 120 in all.
        Assert.Equal(20 + 5 * 20, GameData.GetCoin());
        Run("click Btn_Continue", "tap 540 600", "wait 0.5", "drag 540 500 540 300", "trigger PlayerBall Finish", "wait 1.5");
        Assert.Equal(6, GameManager.Instance.m_CurrentLevel.Index);
        Run("click Btn_Skip", "wait 0.1");
        // The lost level 6 is skipped, saving index 7.
        Assert.Equal(7, GameData.GetLevelIndex());
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
    }
}
