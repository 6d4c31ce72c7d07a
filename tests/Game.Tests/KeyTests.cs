/*
 * Boots with three saved keys so the key chest window opens, then opens nine chests over three
 * rounds of keys: one skin and 930 coins in all, with a video refilling three keys each time.
 */
using System;
using Xunit;

public class KeyTests : GameTest
{
    [Fact]
    public void ThreeKeysOpenChestsWithTheBestSkinOnceAndVideoRefillsKeys()
    {
        Boot();
        GameData.SetOwnKey(3);
        Boot();
        Assert.NotNull(Window<UIKey>(EUIName.Key));
        // Counts the owned skins of the key-chest list, which must still be 1 after all nine
        // chests.
        Func<int> skins = () => Array.FindAll(AwardSetting.Instance.Key_Skin, a => SkinManager.Instance.CheckOwnSkin(a.Skin)).Length;
        Run("click KeyItem_1", "wait 2", "click KeyItem_2", "wait 2", "click KeyItem_3", "wait 2");
        Assert.Equal(1, skins());
        Assert.Equal(0, GameData.GetOwnKey());
        Run("click Btn_VideoKey", "wait 0.2");
        Assert.Equal(3, GameData.GetOwnKey());
        Run("click KeyItem_4", "wait 2", "click KeyItem_5", "wait 2", "click KeyItem_6", "wait 2", "click Btn_VideoKey", "wait 0.2");
        Run("click KeyItem_7", "wait 2", "click KeyItem_8", "wait 2", "click KeyItem_9", "wait 2");
        Assert.Equal(930, GameData.GetCoin());
        Assert.Equal(1, skins());
        // With no keys left after the ninth chest, an OK button leads back to the main menu.
        Assert.Contains("button Btn_OK", Show());
        Run("click Btn_OK", "wait 1");
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
    }
}
