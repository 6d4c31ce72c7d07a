/*
 * Checks messages that reach outside the game: reminders scheduled on pause and cleared on resume,
 * a rating button that pays only after the player stays away long enough, a share that writes its
 * icon file only once, and in-game toasts, message boxes and the offline warning.
 */
using System.IO;
using Xunit;

public class MessagesTests : GameTest
{
    [Fact]
    public void LeavingSchedulesThreeRemindersAndReturningClearsThem()
    {
        Boot();
        Run("pause");
        // The three reminder texts are added in one line, in next-day, third-day, fourth-day
        // order.
        Assert.Contains("[notify] add \"" + MessageTemplate.Tem("notify:nextday").Text + "\" \"" + MessageTemplate.Tem("notify:thirdday").Text + "\" \"" + MessageTemplate.Tem("notify:fourthday").Text + "\"", Printed);
        Run("resume");
        Assert.EndsWith("[notify] clear\n", Printed);
    }

    [Fact]
    public void RatingPaysOnceAfterFiveSecondsAway()
    {
        Boot();
        string config = SdkStandIn.RemoteConfigPath, off = Path.Combine(DataPath, "off.json");
        File.WriteAllText(off, "{\"GetFiveStarsRate\": {\"ifButtShow\": false}}");
        // Remote config is pointed at a file whose GetFiveStarsRate.ifButtShow is false, hiding
        // the rate button; the old path is put back afterwards.
        SdkStandIn.RemoteConfigPath = off;
        Run("click Btn_Setting", "click Btn_Close", "wait 1");
        Assert.DoesNotContain("Btn_RateOpen", Show());
        SdkStandIn.RemoteConfigPath = config;
        Run("click Btn_Setting", "click Btn_Close", "wait 1", "click Btn_RateOpen", "pause", "resume");
        Assert.Contains("[url] market://", Printed);
        Assert.Contains("[sdk] message", Printed);
        // Pausing and resuming at once after rating opens the store link but pays nothing.
        Assert.Equal(0, GameData.GetCoin());
        Run("click Btn_RateOpen", "pause", "wait 5.1", "resume", "wait 0.1");
        // Staying paused for 5.1 s pays 300 coins, and the button is gone.
        Assert.Equal(300, GameData.GetCoin());
        Assert.DoesNotContain("Btn_RateOpen", Show());
    }

    [Fact]
    public void ShareWritesTheIconOnceAndSharesTheText()
    {
        Boot();
        Run("click Btn_Share");
        string icon = Path.Combine(DataPath, "_ShareIcon.png");
        Assert.Contains("[share] " + icon + " \"" + string.Format(LocalizationSetting.Instance.GetString("1005"), 0) + "\"", Printed);
        // The formatted share text holds no 0, so the argument 0 does not appear in it.
        Assert.DoesNotContain("0", string.Format(LocalizationSetting.Instance.GetString("1005"), 0));
        File.WriteAllBytes(icon, new byte[1]);
        WinLevel();
        Run("click Btn_Share");
        Assert.Equal(3, Printed.Split("[share]").Length);
        // The one-byte file put in the icon's place is unchanged after the second share, so an
        // existing icon is not rewritten; three pieces on splitting means two shares.
        Assert.Single(File.ReadAllBytes(icon));
    }

    [Fact]
    public void TipsToastsDialogAndOfflineWarning()
    {
        Boot();
        GameData.SetLevelIndex(5);
        GameData.SetLoginAwardGet(true);
        Boot();
        Run("net off", "click Btn_Skin", "click Btn_VideoCoin");
        Assert.Equal(LocalizationSetting.Instance.GetString("1030"), Window<UIFloatingTips>(EUIName.FloatingTips).Label_Info.text);
        Run("wait 1.1", "click Btn_Close");
        Assert.Null(Window<UIFloatingTips>(EUIName.FloatingTips));
        Assert.NotNull(Window<UINetWarning>(EUIName.NetWarning));
        Run("net on", "wait 0.1");
        Assert.Null(Window<UINetWarning>(EUIName.NetWarning));
        // Two floats 1 s apart share one box showing the latest text, with no Sure button; it is
        // gone 0.6 s later.
        UIMessageBox.CreatFloat("a");
        Run("wait 1");
        UIMessageBox.CreatFloat("b");
        Run("wait 1");
        Assert.DoesNotContain("button Btn_Sure", Show());
        Assert.Equal("b", Window<UIMessageBox>(EUIName.MessageBox).Text_Info.text);
        Run("wait 0.6");
        Assert.Null(Window<UIMessageBox>(EUIName.MessageBox));
        // Opened with Open, the box has a Sure button and closes only when it is clicked.
        UIManager.Instance.OpenWindow<UIMessageBox>(EUIName.MessageBox, w => w.Open("c"));
        Assert.Contains("button Btn_Sure", Show());
        Run("click Btn_Sure");
        Assert.Null(Window<UIMessageBox>(EUIName.MessageBox));
    }
}
