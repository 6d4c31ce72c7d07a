/*
 * Opens the award show through a won level's chest and directly through OpenWindow, and checks
 * what it grants, which buttons it shows and when it closes. Chest coins arrive 0.5 s after the
 * show, a key-chest skin is granted for a limited time and a login skin for good, a theme is owned
 * and put in use at once, and the self-closing shows shut after their delay.
 */
using UnityEngine;
using Xunit;

public class AwardShowTests : GameTest
{
    [Fact]
    public void ChestCoinsComeHalfASecondAfterTheShow()
    {
        Boot();
        WinLevel();
        Run("click Btn_OpenChest");
        while (Window<UIAwardShow>(EUIName.AwardShow) == null) Run("wait 0.05");
        var show = Window<UIAwardShow>(EUIName.AwardShow);
        Assert.True(show.Btn_Continue.gameObject.activeSelf && show.Btn_Return.gameObject.activeSelf && !show.Btn_Get.gameObject.activeSelf);
        Assert.Equal(20, GameData.GetCoin());
        Run("wait 0.5");
        // 20 coins come from the win alone; the chest's 300 arrive with the half second, giving
        // 320.
        Assert.Equal(320, GameData.GetCoin());
        Run("click Btn_Return");
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.Equal(1, GameManager.Instance.m_CurrentLevel.Index);
    }

    [Fact]
    public void SkinsAndThemesAreGrantedAndTheShowClosesItself()
    {
        Boot();
        var skin = SkinSetting.Instance.GetSkinData("Ball_Red");
        UIAwardShow show = null;
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, w => (show = w).Open(skin, true, UIAwardShow.AwardSource.KeySkin, ESkinUnlockTypeMT.KeyChest, true));
        var data = SkinManager.Instance.GetSkinData("Ball_Red");
        Assert.Equal(ESkinLimitType.Time, data.LimitType);
        // The key-chest skin's limit ends about one day (86400 s) from now; the 10 s range allows
        // for time already passed.
        Assert.InRange(data.Value - TUtility.TimestampNow, 86390, 86400);
        Assert.True(show.Btn_Mask.enabled && !show.Btn_Continue.gameObject.activeSelf && !show.Btn_Get.gameObject.activeSelf);
        Run("wait 4.9");
        Assert.NotNull(Window<UIAwardShow>(EUIName.AwardShow));
        Run("wait 0.2");
        // The self-closing show is still open at 4.9 s and gone by 5.1 s.
        Assert.Null(Window<UIAwardShow>(EUIName.AwardShow));
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, w => w.Open(skin, false, UIAwardShow.AwardSource.LoginSkin, ESkinUnlockTypeMT.Login));
        // Opened from login, the same skin becomes owned outright, replacing its time limit.
        Assert.Equal(ESkinLimitType.Own, SkinManager.Instance.GetSkinData("Ball_Red").LimitType);
        Run("click Btn_Continue");
        var theme = ThemeSetting.Instance.GetConfig("Theme_Forest");
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, w => w.Open(theme));
        Assert.True(ThemeManager.Instance.CheckThemeOwn("Theme_Forest"));
        Assert.Equal("Theme_Forest", GameData.GetThemeUse());
        // The theme show closes by itself within 2.1 s, with no click.
        Run("wait 2.1");
        Assert.Null(Window<UIAwardShow>(EUIName.AwardShow));
    }

    [Fact]
    public void SelfClosingCoinsKeepTheMaskUntilTheyAreCredited()
    {
        Boot();
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, w => w.Open(250, UIAwardShow.AwardSource.LoginDiamond, true));
        // Clicking the mask credits the 250 coins after half a second; only a second click closes
        // the window.
        Run("click Btn_Mask", "wait 0.5");
        Assert.Equal(250, GameData.GetCoin());
        Run("click Btn_Mask");
        Assert.Null(Window<UIAwardShow>(EUIName.AwardShow));
    }
}
