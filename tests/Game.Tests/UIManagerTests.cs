/*
 * Covers UIManager window stacking and the once-per-day bookkeeping: retention events, login-day
 * rollover and AB group choice. The tests write PlayerPrefs keys directly to move dates back, then
 * boot or call GameData again.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class UIManagerTests : GameTest
{
    [Fact]
    public void RetentionEventsFireOnceOnTheirDay()
    {
        Boot();
        foreach (int day in new[] { 1, 3, 7 })
        {
            PlayerPrefs.SetString("FirstLoginDate", DateTime.Now.AddDays(-day).ToString("yyyy-M-d"));
            PlayerPrefs.Save();
            Boot();
            Assert.Contains("[track] event D" + day + "_retained", Printed);
            Assert.Single(Regex.Matches(Printed, "_retained"));
            // After a second Boot the event must be gone, so Printed is expected to hold only the
            // latest Boot's output.
            Boot();
            Assert.DoesNotContain("_retained", Printed);
        }
    }

    [Fact]
    public void WindowsStackAboveTheTopMovingWindowAndCloseTogether()
    {
        Boot();
        UIManager ui = UIManager.Instance;
        int menu = Window<UIMainMenu>(EUIName.MainMenu).Depth;
        ui.CreatFloatingTips("a");
        UIFloatingTips tips = Window<UIFloatingTips>(EUIName.FloatingTips);
        Assert.Equal(menu + 10, tips.Depth);
        Assert.True(ui.CheckTopWindow(EUIName.FloatingTips));
        Assert.False(ui.CheckTopWindow(EUIName.MainMenu));
        // Marking the tips window as static-depth with a high sorting order shows that static
        // windows are skipped, since the message box still lands at menu + 10.
        typeof(UIWindowBase).GetField("m_IsStaticDepth", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tips, true);
        tips.GetComponent<Canvas>().sortingOrder = 500;
        UIMessageBox.CreatFloat("b");
        Assert.Equal(menu + 10, Window<UIMessageBox>(EUIName.MessageBox).Depth);
        ui.CloseAllWindow();
        Assert.Null(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.False(ui.CheckTopWindow(EUIName.MessageBox));
        Assert.Equal(0, ui.GetCurrentWindowDepth());
    }

    [Fact]
    public void LoginDayRollsOverOnceADayAndAbGroupFollowsTheInstallVersion()
    {
        Boot();
        GameData.SetLoginAwardGet(true);
        PlayerPrefs.SetString("LoginDate", DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
        // A login date one day old raises the day count to 2 and clears the award flag. A second
        // call on the same day changes neither.
        GameData.SetLogin();
        Assert.Equal(2, GameData.GetLoginDays());
        Assert.False(GameData.GetLoginAwardGet());
        GameData.SetLoginAwardGet(true);
        GameData.SetLogin();
        Assert.Equal(2, GameData.GetLoginDays());
        Assert.True(GameData.GetLoginAwardGet());
        PlayerPrefs.SetInt("_MT_INSTALL", 1);
        PlayerPrefs.SetString("ABInitVersion", "1.0.9");
        GameData.InitABType();
        Assert.Equal("1131", GameData.Version_ABTest);
        PlayerPrefs.DeleteKey("ABInitVersion");
        GameData.InitABType();
        Assert.Equal("1131", GameData.Version_ABTest);
        // After SetABInitVersion the group returns to 1130. Once SetUserABTest(false) is called,
        // the 1.0.9 install version no longer switches it.
        GameData.SetABInitVersion();
        GameData.InitABType();
        Assert.Equal("1130", GameData.Version_ABTest);
        GameData.SetUserABTest(false);
        PlayerPrefs.SetString("ABInitVersion", "1.0.9");
        GameData.InitABType();
        Assert.Equal("1130", GameData.Version_ABTest);
    }
}
