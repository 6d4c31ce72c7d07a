using UnityEngine;
using Xunit;

public class SettingTests : GameTest
{
    [Fact]
    public void SwitchesAreSavedAndRestoreGrantsOnlyWhenPaid()
    {
        Boot();
        GameData.SetGDPR_EUUser(1);
        Run("click Btn_Setting", "wait 1");
        string shown = Show();
        Assert.Contains("button Btn_Privacy", shown);
        Assert.DoesNotContain("Btn_Restore", shown);
        Assert.DoesNotContain("_GM_", shown);
        Run("click Btn_Sound", "click Btn_BGM", "click Btn_Shake");
        Assert.Equal(1, PlayerPrefs.GetInt("isSound2DMuteSoundEffect"));
        Assert.Equal(1, PlayerPrefs.GetInt("isSound2DMuteBackground"));
        Assert.False(GameData.GetVibrate());
        UISetting win = Window<UISetting>(EUIName.Setting);
        // Restore is invoked directly because Btn_Restore is absent from the shown window. Its
        // results are read only after a short wait.
        win.ButtonEvent_Restore();
        Run("wait 0.2");
        Assert.Contains("[store] restore unpaid", Printed);
        Assert.False(GameData.GetNoAds());
        SdkStandIn.AnswerPaidForTests = true;
        win.ButtonEvent_Restore();
        Run("wait 0.2");
        Assert.True(GameData.GetNoAds());
        Assert.True(SkinManager.Instance.CheckOwnSkin(SkinSetting.Instance.GetSkinData("Gift_1")));
        Run("click Btn_Privacy", "wait 1");
        Assert.NotNull(Window<UIGDPR>(EUIName.GDPR));
    }
}
