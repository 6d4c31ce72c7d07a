/*
 * Wins a level set to offer the turntable and spins twice, once with Btn_Turn and once more
 * through the rewarded TurnMore. Each spin must stop on the single sure prize and pay it, and
 * closing returns to the main menu at level 1.
 */
using System.Linq;
using Xunit;

public class TurntableTests : GameTest
{
    [Fact]
    public void PaidSpinPaysItsPrizeThenOneMoreByVideoThenBack()
    {
        Boot();
        UIGameOver.NextWinType = UIGameOver.WinType.Turntable;
        WinLevel();
        Run("click Btn_Turntable", "wait 0.1");
        var wheel = Window<UITurntable>(EUIName.Turntable);
        Assert.Equal(EAwarType.Skin, wheel.m_Items[0].m_Config.AwardType);
        for (int spin = 0; spin < 2; spin++)
        {
            int coins = GameData.GetCoin();
            Run("click Btn_Turn", "wait 3.7");
            var prize = wheel.m_Items.Single(i => i.m_IsSureGetAward);
            // The wheel and prize-slot rotations must sum to a multiple of 360 within 0.1 degrees,
            // for example 300 plus 60.
            float angle = (wheel.Root_Wheel.localEulerAngles.z + prize.transform.localEulerAngles.z) % 360;
            Assert.True(angle < 0.1f || angle > 359.9f);
            Assert.NotNull(Window<UIAwardShow>(EUIName.AwardShow));
            if (prize.m_Config.AwardType == EAwarType.Skin)
                Assert.True(SkinManager.Instance.CheckOwnSkin(prize.m_Config.Skin));
            else
                Assert.Equal(coins + prize.m_Config.Value, GameData.GetCoin());
            // Only the first pass clicks Btn_TurnMore, while the second just waits, so the extra
            // spin is taken once.
            Run("click Btn_Get", spin == 0 ? "click Btn_TurnMore" : "wait 0", "wait 0.1");
        }
        Assert.False(wheel.Btn_TurnMore.gameObject.activeSelf);
        Assert.Contains("[ads] rewarded TurntableTurnMore", Printed);
        Run("click Btn_Close");
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        Assert.Equal(1, GameManager.Instance.m_CurrentLevel.Index);
    }
}
