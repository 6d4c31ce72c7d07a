/*
 * Revive prompt with a 10-second countdown; when time runs out it opens the game-over screen, and
 * declining restarts the last played level and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRevive : UIWindowBase
{
    public Image Im_CountDown;

    public Text Label_CountTime;

    private float m_CountTime = 10f;

    private bool b_IsClose;

    private void Update()
    {
        // Keeps the timeout from firing again on later frames.
        if (b_IsClose)
        {
            return;
        }
        if (m_CountTime <= 0f)
        {
            b_IsClose = true;
            Close();
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIGameOver>(EUIName.GameOver, delegate(UIGameOver win)
            {
                win.Open(false);
            });
            return;
        }
        m_CountTime -= Time.deltaTime;
        // The fill drains from 1 to 0 over 10 s, and the label rounds up, e.g. 9.3 s shows 10 and
        // 0.2 s shows 1.
        Im_CountDown.fillAmount = m_CountTime / 10f;
        Label_CountTime.text = string.Empty + ((int)m_CountTime + 1);
    }

    public override void Close()
    {
        base.Close();
    }

    public void ButtonEvent_Revive()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_NoThanks()
    {
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay()), false);
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
