/*
 * Plays levels through drags, forced hits and triggers, and checks aiming, losing, replaying,
 * skipping, bombs, how a hit domino tips, starting a level during the camera slide and the hand
 * guide shown until the first drag. Contacts are made with hit and trigger commands, so each
 * result comes from the game's handlers for them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void AimsOffAWallCancelsThenWins()
    {
        Boot();
        GameData.SetOwnKey(2);
        Run("tap 540 600", "wait 0.5");
        Assert.Contains("Label_Title \"Level 1\"", Show());
        // Two saved keys light exactly two of the key icons.
        Assert.Equal(2, UIGamePlay.Instance.Im_Key.Count(k => k.gameObject.activeInHierarchy));
        var ball = GameObject.Find("PlayerBall");
        Vector2 s = Camera.main.WorldToScreenPoint(ball.transform.position);
        // The drag is begun by calling the handler directly, at an offset from the ball's screen
        // position.
        BallController.Instance.OnBeginDrag(new PointerEventData { position = s - new Vector2(100, 100) });
        Run("wait 0.05");
        var line = GameManager.Instance.m_LineRenderer;
        var xs = Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i).x).ToArray();
        // The aim line bounces off a wall: x rises to about 2.9 before ending near -3.25.
        Assert.InRange(xs.Max(), 2.8f, 3f);
        Assert.InRange(xs.Last(), -3.3f, -3.2f);
        // Ending only 5 pixels from the ball leaves it still, with IsGameOver true.
        BallController.Instance.OnEndDrag(new PointerEventData { position = s + new Vector2(5, 0) });
        Assert.True(GameManager.Instance.IsGameOver);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        Run("drag 540 500 540 300", "trigger Domino3 Diamond", "hit PlayerBall Domino1", "wait 0.2",
            "hit Domino1 Domino2", "wait 0.2", "hit Domino2 Domino3", "wait 4");
        Assert.NotEqual(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        // The triggered diamond brings CurrentDiamond to 21 by the win.
        Assert.Equal(21, GameManager.Instance.CurrentDiamond);
        Assert.True(Window<UIGameOver>(EUIName.GameOver).Root_Win.activeSelf);
        Assert.Equal(1, GameData.GetLevelIndex());
    }

    [Fact]
    public void MissLosesReplayReturnAndSkip()
    {
        Boot();
        Run("tap 540 600", "wait 0.5", "drag 540 500 540 300", "click Btn_Replay");
        Assert.Contains("[track] levelStart 4", Printed);
        Assert.True(GameManager.Instance.IsGameOver);
        Run("drag 540 500 540 300", "trigger PlayerBall Finish", "wait 1.5");
        var over = Window<UIGameOver>(EUIName.GameOver);
        Assert.True(over.Root_Lose.activeSelf && over.Btn_ContinueLose.gameObject.activeSelf);
        Assert.Equal(0, GameData.GetLevelIndex());
        Run("click Btn_ContinueLose", "tap 540 600", "wait 0.5", "click Btn_Return");
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.Contains(" 4 0 ", Printed.Split('\n').Last(l => l.StartsWith("[track] levelEnd")));
        GameData.SetLevelIndex(5);
        GameData.SetLoginAwardGet(true);
        Boot();
        // Waiting 5.1 s lets the skip button advance the saved index from 5 to 6 and return to the
        // main menu.
        Run("tap 540 600", "wait 5.1", "click Btn_Skip", "wait 0.1");
        Assert.Equal(6, GameData.GetLevelIndex());
        Assert.Equal(6, GameManager.Instance.m_CurrentLevel.Index);
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
    }

    [Fact]
    public void BombPushesAndShakesTheCamera()
    {
        Boot();
        GameData.SetLevelIndex(2);
        Boot();
        Run("tap 540 600", "wait 0.5");
        Vector3 cameraPos = Camera.main.transform.localPosition;
        // The bomb pushes Domino1, plays boom and adds a CameraShake, which removes itself within
        // 1 s and leaves the camera where it was.
        Run("drag 540 500 540 300", "hit Domino1 Bomb", "wait 0.1");
        Assert.NotNull(Camera.main.GetComponent<CameraShake>());
        Assert.NotEqual(Vector3.zero, GameObject.Find("Domino1").GetComponent<Rigidbody>().velocity);
        Assert.Contains("[sound] effect boom", Printed);
        Run("wait 1");
        Assert.Null(Camera.main.GetComponent<CameraShake>());
        Assert.Equal(cameraPos, Camera.main.transform.localPosition);
    }

    [Fact]
    public void BallTipsAnAngledDominoTheWayItIsPushed()
    {
        Boot();
        GameData.SetLevelIndex(2);
        Boot();
        Run("tap 540 600", "wait 0.5", "drag 540 500 540 300", "wait 0.1", "hit PlayerBall Domino1", "wait 0.02");
        Vector3 spin = GameObject.Find("Domino1").GetComponent<Rigidbody>().angularVelocity;
        Assert.Equal(0f, spin.y, 3);
        // The spin stays about the x and z axes, with none about y and x above 9.
        Assert.True(spin.x > 9f && spin.z > 0f);
    }

    [Fact]
    public void ANewLevelDuringTheCameraSlideReplacesTheOneInTransit()
    {
        Boot();
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(1));
        Run("wait 0.1");
        // Index 2 is started while index 1 is sliding in; objects are named one above their index,
        // so both Level_1 and Level_2 must be gone.
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(2));
        Run("wait 3");
        Assert.Null(GameObject.Find("Level_1(Clone)"));
        Assert.Null(GameObject.Find("Level_2(Clone)"));
        Assert.NotNull(GameObject.Find("Level_3(Clone)"));
    }

    [Fact]
    public void HandShowsUntilTheFirstDrag()
    {
        Boot();
        Run("tap 540 600", "wait 0.5");
        Assert.True(PlayGuide.Instance.Root_Hand.activeSelf);
        Run("drag 540 500 540 300");
        Assert.False(PlayGuide.Instance.Root_Hand.activeSelf);
        Boot();
        Run("tap 540 600", "wait 0.5");
        // The hand stays hidden after a reboot, so the first drag is kept with the saved data.
        Assert.False(PlayGuide.Instance.Root_Hand.activeSelf);
    }
}
