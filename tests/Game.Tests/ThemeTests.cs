/*
 * Checks theme ownership, switching and progress through ThemeManager, GameData and the theme
 * window's items. Results are read from spawned theme objects, BackgroundManager's two background
 * images and Printed.
 */
using System;
using UnityEngine;
using Xunit;

public class ThemeTests : GameTest
{
    [Fact]
    public void OwnedThemeIsAppliedAndAFinishedThemeUnlocksByVideo()
    {
        Boot();
        ThemeManager.Instance.GetTheme("Theme_Forest");
        ThemeManager.Instance.AddProgress(100);
        ThemeManager.Instance.AddProgress(100);
        UIManager.Instance.OpenWindow<UITheme>(EUIName.Theme);
        Run("wait 1");
        ThemeItem[] items = Window<UITheme>(EUIName.Theme).Root_Grid.GetComponentsInChildren<ThemeItem>();
        Array.Find(items, x => x.m_Config.Key == "Theme_Forest").ButtonEvent_Click();
        Run("wait 1");
        Assert.Equal("Theme_Forest", GameData.GetThemeUse());
        // Applying a theme spawns its prefab clone and puts its sprite on background slot 1.
        Assert.NotNull(GameObject.Find("Theme_Forest(Clone)"));
        Assert.Contains("Theme_Forest", BackgroundManager.Instance.m_BG[1].sprite.name);
        // After the two full progress bars, the video button unlocks Theme_Desert, switches to it
        // and swaps the forest clone for the desert one.
        Run("click Video", "wait 1");
        Assert.True(ThemeManager.Instance.CheckThemeOwn("Theme_Desert"));
        Assert.Equal("Theme_Desert", GameData.GetThemeUse());
        Assert.Null(GameObject.Find("Theme_Forest(Clone)"));
        Assert.NotNull(GameObject.Find("Theme_Desert(Clone)"));
        Assert.Contains("[track] getTheme 1 Theme_Desert 3", Printed);
    }

    [Fact]
    public void LockedThemeShowsProgressAsAFractionAndTheLastBackgroundWins()
    {
        Boot();
        ThemeManager.Instance.AddProgress(60);
        UIManager.Instance.OpenWindow<UITheme>(EUIName.Theme);
        Run("wait 1");
        ThemeItem[] items = Window<UITheme>(EUIName.Theme).Root_Grid.GetComponentsInChildren<ThemeItem>();
        // 60 of 100 progress shows as a fill of 0.6, compared to three decimals.
        Assert.Equal(0.6f, Array.Find(items, x => x.Index == ThemeManager.Instance.CurrentProgressIndex).Im_Progess.fillAmount, 3);
        GameData.SetThemeUse("Theme_Forest");
        GameManager.Instance.UpdateTheme();
        Run("wait 1");
        GameData.SetThemeUse("Theme_Desert");
        GameManager.Instance.UpdateTheme();
        Run("wait 0.1");
        // The themes switch Forest, then Desert only 0.1 s later, then Forest again. The last
        // switch must end on slot 0 with slot 1 disabled.
        GameData.SetThemeUse("Theme_Forest");
        GameManager.Instance.UpdateTheme();
        Run("wait 1");
        Assert.Contains("Theme_Forest", BackgroundManager.Instance.m_BG[0].sprite.name);
        Assert.False(BackgroundManager.Instance.m_BG[1].enabled);
    }

    [Fact]
    public void ProgressWrapsAtFullAndStopsPastTheLastTheme()
    {
        Boot();
        ThemeManager tm = ThemeManager.Instance;
        Assert.Equal(34, tm.ThemeConfigProgress);
        Assert.Equal(60, tm.AddProgress(60));
        // 60 plus 60 is capped at 100 and returned, then the value wraps to 0 and the index
        // advances to 2.
        Assert.Equal(100, tm.AddProgress(60));
        Assert.Equal(0, tm.CurrentProgressValue);
        Assert.Equal(2, tm.CurrentProgressIndex);
        Assert.Equal(0, tm.AddProgress(-5));
        Assert.Equal(100, tm.AddProgress(100));
        Assert.Equal(3, tm.CurrentProgressIndex);
        // After index 3 the config progress is 0, and further progress returns 0 without moving
        // the index.
        Assert.Equal(0, tm.ThemeConfigProgress);
        Assert.Equal(0, tm.AddProgress(50));
        Assert.Equal(3, tm.CurrentProgressIndex);
    }
}
