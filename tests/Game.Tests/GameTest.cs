using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as src/Program.cs does, on a fresh engine stand-in world with its own saved-data
/// folder, and drives it with the player's typed commands. What the game printed is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    static bool s_Registered;

    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected StringWriter Output = new StringWriter();

    /// <summary>
    /// A new process: the world and the SDK stand-ins are reset and the game's statics that a real
    /// start would see fresh are set back; the saved data in DataPath is kept.
    /// </summary>
    protected void Boot(bool euUser = false, SystemLanguage language = SystemLanguage.English)
    {
        StandIn.Reset(DataPath);
        StandIn.Language = language;
        StandIn.ThrowExceptions = true;
        SdkStandIn.Reset();
        SdkStandIn.EuUser = euUser;
        Output = new StringWriter();
        StandIn.Out = Output;
        GameData.OnCoinUpdate = null;
        AdsManager.Time_Last_InsertAds = 0;
        UIMainMenu.IsShowLogo = true;
        UIGameOver.NextWinType = UIGameOver.WinType.OpenChest;
        if (!s_Registered)
        {
            Program.RegisterScenes();
            s_Registered = true;
        }
        SceneManager.LoadScene((int)EScene.Preload);
        Run("wait 3");
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Execute(command);
        }
    }

    protected string Printed { get { return Output.ToString(); } }

    /// <summary>
    /// The game's open windows and their controls, as the player's `show` command prints them.
    /// </summary>
    protected string Show()
    {
        int start = Output.GetStringBuilder().Length;
        Run("show");
        return Output.ToString().Substring(start);
    }

    protected T Window<T>(EUIName name) where T : UIWindowBase
    {
        return UIManager.Instance.GetOpenWindow<T>(name);
    }

    /// <summary>
    /// From the main menu: starts the level, shoots the ball forward and topples every domino of the
    /// level in a chain, so the level is won.
    /// </summary>
    protected void WinLevel()
    {
        Run("tap 540 600", "wait 0.5", "drag 540 500 540 300", "wait 0.1");
        int count = GameManager.Instance.m_CurrentLevel.m_LevelObj.transform.Find("Domino").childCount;
        Run("hit PlayerBall Domino1");
        for (int i = 1; i < count; i++)
        {
            Run("wait 0.2", "hit Domino" + i + " Domino" + (i + 1));
        }
        Run("wait 4");
    }

    public void Dispose()
    {
        StandIn.Out = Console.Out;
        StandIn.ThrowExceptions = false;
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
