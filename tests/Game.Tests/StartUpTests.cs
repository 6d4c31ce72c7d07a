/*
 * Boots once and checks the end state of startup: the main menu open with preloading closed, scene
 * build index 1 active, SDK and background sound started, an AdsManager present, AB group 1130,
 * one login day and 0 coins shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartUpTests : GameTest
{
    [Fact]
    public void StartsThroughTheLoadingSceneToTheMainMenu()
    {
        Boot();

        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.Null(Window<UIPreloading>(EUIName.Preloading));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("[sdk] start", Printed);
        Assert.Contains("[sound] background bg", Printed);
        Assert.NotNull(AdsManager.FindObjectOfType<AdsManager>());
        Assert.Equal("1130", GameData.Version_ABTest);
        Assert.Equal(1, GameData.GetLoginDays());
        Assert.Contains("Label_Coin \"0\"", Show());
    }
}
