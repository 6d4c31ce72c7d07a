/*
 * Uses clicks to buy, randomly buy and select skins and to reach the lucky-bundle shop. It then
 * calls SkinManager directly to check how owned and time-limited entries combine and expire.
 */
using Xunit;

public class SkinTests : GameTest
{
    [Fact]
    public void SkinsAreBoughtSelectedAndTheLuckyBundleLeadsToTheShop()
    {
        Boot();
        GameData.SetCoin(1150);
        Run("click Btn_Skin", "wait 1");
        Assert.Contains("Label_TabName \"Classic\"", Show());
        Run("click Ball_Red", "click Btn_Buy", "click Btn_VideoCoin", "wait 0.2");
        Assert.Equal("Ball_Red", GameData.GetSkinUse());
        // Buying Ball_Red selects it and leaves 1000 of the 1150 coins, and the random buy then
        // spends the rest.
        Assert.Equal(1000, GameData.GetCoin());
        UISkin.Instance.ButtonEvent_BuyRandom();
        Run("wait 2");
        Assert.Equal(0, GameData.GetCoin());
        Assert.NotEqual("Ball_Red", GameData.GetSkinUse());
        Assert.Equal(3, SkinManager.Instance.GetOwnSkinNum());
        Run("click Default");
        Assert.Equal("Default", GameData.GetSkinUse());
        // The bundle button is clicked only after two drags of the list, and the shop must then
        // record the skin window as the source.
        Run("drag ScrollView 800 800 200 800", "wait 1", "drag ScrollView 800 800 200 800", "wait 1", "click Btn_BuyLuckyBundle", "wait 1");
        Assert.NotNull(Window<UIShop>(EUIName.Shop));
        Assert.Equal(UIShop.GotoIAPSource.SkinBuyLuckyBundle, UIShop.IAPSource);
    }

    [Fact]
    public void LimitedSkinsBecomeOwnedOrExpireBackToTheDefault()
    {
        Boot();
        SkinManager sm = SkinManager.Instance;
        sm.AddSkin(ESkinLimitType.Time, "Ball_Blue", 60, ESkinUnlockTypeMT.None);
        Assert.True(sm.CheckUseSkinIsLimited());
        sm.AddSkin(ESkinLimitType.Own, "Ball_Blue", 0, ESkinUnlockTypeMT.None);
        // A time grant on an already owned skin does not make it limited again.
        sm.AddSkin(ESkinLimitType.Time, "Ball_Blue", 60, ESkinUnlockTypeMT.None);
        Assert.False(sm.CheckUseSkinIsLimited());
        sm.AddSkin(ESkinLimitType.Time, "Ball_Gold", -1, ESkinUnlockTypeMT.None);
        sm.AddSkin(ESkinLimitType.Own, "Default", 0, ESkinUnlockTypeMT.None);
        Assert.Equal("Ball_Gold", GameData.GetSkinUse());
        // The expired Ball_Gold still counts among three owned skins until CheckLimitSkin removes
        // it, resets the skin in use to Default and leaves two.
        Assert.Equal(3, sm.GetOwnSkinNum());
        sm.CheckLimitSkin();
        Assert.Equal("Default", GameData.GetSkinUse());
        Assert.Null(sm.GetSkinData("Ball_Gold"));
        Assert.Equal(ESkinLimitType.Own, sm.GetSkinData("Ball_Blue").LimitType);
        Assert.Equal(2, sm.GetOwnSkinNum());
    }
}
