/*
 * Runs the end-of-level result window. Open(win) must be called first, because it stores the
 * outcome in b_IsWin and the pre-level key count in m_PreOwnKey, which the coroutines and button
 * handlers read later. On a win it grants the level's diamonds and adds any earned keys. It then
 * picks one bonus offer (multiplied diamonds, chest or turntable) and advances the static
 * NextWinType for the next win. Each offer button runs a reward ad or a purchase, and on success
 * opens a follow-up window whose close callback starts the next level and reopens the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UI.Localization;

/// <summary>
/// Window driven through the UIWindowBase lifecycle; Close is overridden so the separately
/// instantiated chest model is removed along with the window.
/// </summary>
public class UIGameOver : UIWindowBase
{
    public GameObject Root_Win;
    public GameObject Root_Lose;

    public GameObject Root_Top;
    public GameObject Root_Bottom;

    public GameObject Root_Key;
    public RectTransform Root_Theme;
    public Transform Root_PlayerInfo;
    public Button Btn_ContinueWin;
    public Button Btn_ContinueLose;
    public Button Btn_MoreDiamond;

    public Button Btn_NoAds;
    public Button Btn_OpenChest;
    public Button Btn_Turntable;
    public Button Btn_ContinueNormal;
    public Button Btn_Skip;
    public Button Btn_ThemeGet;
    public Button Btn_MoreDiamond_Bonus;
    public Button Btn_OpenThemeGet;

    public Text Label_WinTitle;
    public Text Label_Level;
    public Text Label_GetDiamond;
    public Text Label_MoreDiamond;
    public Text Label_ThemeProgress;
    public Text Label_MoreDiamond_Bonus;

    public Image Im_Mask;
    public Image Im_ThemePreview;
    public Image Im_ThemeProgress;
    public Image[] Im_Key;

    public ParticleSystem m_EffectWin;
    public RawImage RI_Chest;

    /// <summary>
    /// Set by Open and read later by ShowContinue and ButtonEvent_Continue to choose which continue
    /// button appears and which level starts next.
    /// </summary>
    private bool b_IsWin = false;
    private bool b_IsShowAds = false;
    /// <summary>
    /// Chest model created only when the chest offer is shown, and null otherwise.
    /// ButtonEvent_OpenChest does nothing beyond its sound while this is null.
    /// </summary>
    private GameObject m_Chest;
    /// <summary>
    /// Key count read before this level's keys are saved, so ShowAddKey knows which slots are newly
    /// earned.
    /// </summary>
    private int m_PreOwnKey;
    /// <summary>
    /// Start value, in percent, for the progress bar animation in UpdateThemeProgress.
    /// </summary>
    private int m_OldThemeProgress;
    /// <summary>
    /// When true, Open does not start ShowContinue, so no continue button appears on its own.
    /// </summary>
    private bool b_IsUnlockTheme = false;
    /// <summary>
    /// Theme handed to the award window when the theme reward ad succeeds.
    /// </summary>
    private ThemeConfig m_CurrentTheme;

    /// <summary>
    /// The integer order matters: UpdataCurrentWinType steps to the next value by adding 1, and the
    /// tracking calls send the cast value.
    /// </summary>
    public enum WinType
    {
        MoreDiamond,//多倍奖励
        OpenChest,//开宝箱
        Turntable,//转盘
    }

    /// <summary>
    /// Static, so the rotation carries over from one result window to the next win instead of
    /// resetting each time the window opens.
    /// </summary>
    public static WinType NextWinType = WinType.OpenChest;

    public void Open(bool win)
    {
        Debug.Log("===Open GameOver UI");
        b_IsWin = win;
        // The interstitial type follows the outcome. Its result is stored but the window opens
        // either way.
        b_IsShowAds = AdsManager.ShowInsertAds(win ? AdsManager.EInserType.GameSuccess : AdsManager.EInserType.GameFail);

        PlayerInfoItem info = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        info.Init(UIShop.GotoIAPSource.None);

        Root_Win.SetActive(win);
        Root_Lose.SetActive(!win);
        m_EffectWin.gameObject.SetActive(win);
        // Every offer button starts hidden so that at most one offer is turned on below.
        Btn_ContinueWin.gameObject.SetActive(false);
        Btn_ContinueLose.gameObject.SetActive(false);
        RI_Chest.gameObject.SetActive(false);
        Btn_MoreDiamond.gameObject.SetActive(false);
        Btn_NoAds.gameObject.SetActive(false);
        Btn_OpenChest.gameObject.SetActive(false);
        Btn_Turntable.gameObject.SetActive(false);
        Btn_ThemeGet.gameObject.SetActive(false);
        Btn_OpenThemeGet.gameObject.SetActive(false);
        // The skip button depends on saved progress, not on the outcome. A level index of 4 keeps
        // it hidden, and 5 shows it.
        Btn_Skip.gameObject.SetActive(GameData.GetLevelIndex() >= 5);
        //Show Level
        Label_Level.text = LocalizationSetting.Instance.GetString("2001") + " " + (GameManager.Instance.m_CurrentLevel.Index + 1);
        //Sound
        Common.PlaySoundEffect(win ? "Common:win" : "Common:fail");
        //当前拥有钥匙数
        m_PreOwnKey = GameData.GetOwnKey();
        Root_Key.SetActive(true);
        // Shows one icon per key held before this level. With 2 keys and 3 slots, slots 0 and 1
        // are visible.
        for (int i = 0; i < Im_Key.Length; i++)
        {
            Im_Key[i].gameObject.SetActive(i < m_PreOwnKey);
        }

        if (win)
        {
            //关卡钻石奖励表现
            Label_GetDiamond.text = "+" + GameManager.Instance.CurrentDiamond;
            // These preview amounts must match the multipliers paid out by ButtonEvent_MoreDiamond
            // (×10) and ButtonEvent_MoreDiamond_Bonus (×5). For 7 diamonds the labels read +70 and
            // +35.
            Label_MoreDiamond.text = "+" + GameManager.Instance.CurrentDiamond * 10;
            Label_MoreDiamond_Bonus.text = "+" + GameManager.Instance.CurrentDiamond * 5;

            //标题
            if(GameManager.Instance.m_CurrentLevel.WinTitle != null)
            {
                Label_WinTitle.text = GameManager.Instance.m_CurrentLevel.WinTitle;
            }
            else
            {
                Label_WinTitle.text = LocalizationSetting.Instance.GetString("2004");
            }

            //奖励+金币
            StartCoroutine(AddCoinToPlayer(GameManager.Instance.CurrentDiamond, Label_GetDiamond.transform.position, 0.5f));

            //更新宝箱内容
            WinType showType = NextWinType;
            // A high diamond count or a bonus level forces the diamond offer without advancing the
            // rotation. For example, 30 diamonds shows MoreDiamond and leaves NextWinType
            // unchanged. With 10 diamonds and NextWinType at OpenChest, the chest is shown and
            // NextWinType becomes Turntable.
            if (GameManager.Instance.CurrentDiamond >= 28 || GameManager.Instance.m_CurrentLevel.IsBonusLevel)//多倍奖励
            {
                showType = WinType.MoreDiamond;
            }
            else
            {
                UpdataCurrentWinType(showType);
            }

            if(showType == WinType.MoreDiamond)//为了保证此类型必定出现，此处作为奖励关卡的特殊类型不会被覆盖
            {
                if (GameManager.Instance.m_CurrentLevel.IsBonusLevel)
                {
                    // Bonus levels get their own button, which pays ×5 instead of ×10.
                    Btn_MoreDiamond.gameObject.SetActive(false);
                    Btn_MoreDiamond_Bonus.gameObject.SetActive(true);
                }
                else
                {
                    Btn_MoreDiamond.gameObject.SetActive(true);
                    Btn_MoreDiamond_Bonus.gameObject.SetActive(false);
                }
                // Show events send 0 as the second argument and the matching click handlers send
                // 1. The diamond offer reports 3 rather than its enum value.
                RenveVanHelper.Track("buttonPopup", 0, 3);
            }
            else if(showType == WinType.OpenChest)
            {
                Btn_OpenChest.gameObject.SetActive(true);
                RI_Chest.gameObject.SetActive(true);
                // Instantiated without a parent, so it is not destroyed with the window; Close
                // removes it explicitly.
                m_Chest = Instantiate(Resources.Load<GameObject>("UI/Unit/Chest"));
                // Sets the raw image width equal to its current height, making it square.
                RI_Chest.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, RI_Chest.rectTransform.rect.height);
                RenveVanHelper.Track("buttonPopup", 0, (int)WinType.OpenChest);
            }
            else if(showType == WinType.Turntable)
            {
                Btn_Turntable.gameObject.SetActive(true);
                RenveVanHelper.Track("buttonPopup", 0, (int)WinType.Turntable);
            }

            //如果是刚通关第一关，弹出推送授权界面
            if (GameManager.Instance.m_CurrentLevel.Index == 1)
            {
                // The saved flag is set before registering, so the request is made only once
                // across sessions.
                if (PlayerPrefs.GetInt("hasRegisterNotification", 0) == 0)
                {
                    PlayerPrefs.SetInt("hasRegisterNotification", 1);
                    WJUtils.RegisterNotification();
                }
            }

            //如果是刚通关第三关，弹出评价界面
            if (GameManager.Instance.m_CurrentLevel.Index == 3)
            {
                // One-time rating prompt. The flag is written and saved immediately so the prompt
                // does not show again after a restart.
                if (PlayerPrefs.GetInt("first_rate_show", 0) == 0)
                {
                    WJUtils.FirstTimeRating(string.Empty, string.Empty, "market://details?id=com.example.rollingdomino");
                    PlayerPrefs.SetInt("first_rate_show", 1);
                    PlayerPrefs.Save();
                }
            }

            if(GameManager.Instance.CurrentKey > 0)
            {
                // The saved total is updated before the animation, because ShowAddKey uses the new
                // total as its upper bound.
                GameData.SetOwnKey(GameData.GetOwnKey() + GameManager.Instance.CurrentKey);
                StartCoroutine(ShowAddKey(1.5f));
            }
            Root_Theme.gameObject.SetActive(false);
        }
        else
        {
            Root_Theme.gameObject.SetActive(false);
            // On a loss the whole diamond reward row is hidden, since no diamonds are granted.
            Label_GetDiamond.transform.parent.gameObject.SetActive(false);
        }
        if(!b_IsUnlockTheme)
            StartCoroutine(ShowContinue());
    }

    /// <summary>
    /// Example: with m_PreOwnKey 1, a saved total of 3 and three slots, slots 1 and 2 light up.
    /// Keys beyond Im_Key.Length are saved but get no icon.
    /// </summary>
    IEnumerator ShowAddKey(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The loop starts at the first slot not owned before the win. It spawns a particle at
        // every newly gained key and destroys each one after its main duration.
        for (int i = m_PreOwnKey; i < Im_Key.Length && i < GameData.GetOwnKey(); i++)
        {
            Im_Key[i].gameObject.SetActive(true);
            ParticleSystem particle = Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Particles/yaoshi_ui"), transform);
            particle.transform.position = Im_Key[i].transform.position;
            Destroy(particle.gameObject, particle.main.duration);
        }
    }

    /// <summary>
    /// Waits for the delay, or one frame when the delay is not positive. Then it passes the amount
    /// and the label's world position to GameData.SetCoin, and tracks the amount together with the
    /// resulting coin total.
    /// </summary>
    IEnumerator AddCoinToPlayer(int coin, Vector3 pos, float delay)
    {
        if(delay > 0)
            yield return new WaitForSeconds(delay);
        else
            yield return null;

        GameData.SetCoin(coin, pos);
        RenveVanHelper.Track("getDiamond", coin, 1, GameData.GetCoin());
    }

    //更新当前宝箱类型，c#代码在执行第一行过程中已经确定了下一局是否是多倍的
    static void UpdataCurrentWinType(WinType nowType)
    {
        // Alternates between the chest and the turntable: OpenChest (1) becomes Turntable (2), and
        // Turntable becomes 3, which wraps back to OpenChest. The rotation never returns
        // MoreDiamond.
        int nextType = (int)nowType + 1;
        if (nextType > (int)WinType.Turntable)
            nextType = (int)WinType.OpenChest;
        NextWinType = (WinType)nextType;
    }

    public override void Close()
    {
        // The chest was created outside the window hierarchy, so it has to be destroyed here or it
        // would stay in the scene.
        base.Close();
        if(m_Chest != null)
        {
            Destroy(m_Chest);
        }
    }

    IEnumerator ShowContinue()
    {
        // A loss shows its continue button after one frame. A win waits 3 seconds so the bonus
        // offer is seen first.
        if (!b_IsWin)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(3);
        }
        if (b_IsWin)
            Btn_ContinueWin.gameObject.SetActive(true);
        else
            Btn_ContinueLose.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returning behaves exactly like continuing.
    /// </summary>
    public void ButtonEvent_Return()
    {
        ButtonEvent_Continue();
    }

    public void ButtonEvent_Continue()
    {
        if(b_IsWin)
        {
            // A win moves to the next level index. A loss restarts from the last level recorded in
            // saved data.
            GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
        }
        else
        {
            GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameData.GetLevelLastPlay()));
        }

        // All windows close before the main menu opens, so this window does not remain underneath.
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_Skip()
    {
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
        // Nothing happens if the ad fails, and the window stays open. On success the current level
        // index is stored before the next level starts.
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.FailSkip, null,
            (success) =>
            {
                if (success)
                {
                    UIGamePlay.SetCurrentLevelIndexToData();
                    GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                    UIManager.Instance.CloseAllWindow();
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                }
            });
    }

    /// <summary>
    /// The click is tracked before the ad plays. On success the award window pays ten times the
    /// level's diamonds, matching the label set in Open.
    /// </summary>
    public void ButtonEvent_MoreDiamond()
    {
        RenveVanHelper.Track("buttonPopup", 1, 3);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.OverDoubleDiamond, null,
            (success) =>
            {
                if (success)
                {
                    UIManager.Instance.CloseAllWindow();
                    UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
                    {
                        win.Open(GameManager.Instance.CurrentDiamond * 10, UIAwardShow.AwardSource.DoubleDiamond);
                        win.OnCloseOpen = () => 
                        {
                            GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                            UIManager.Instance.CloseAllWindow();
                            UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                        };
                    });
                }
            });

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    /// <summary>
    /// Same flow as ButtonEvent_MoreDiamond, but it pays five times the level's diamonds, as shown
    /// on the bonus label.
    /// </summary>
    public void ButtonEvent_MoreDiamond_Bonus()
    {
        RenveVanHelper.Track("buttonPopup", 1, 3);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.OverDoubleDiamond, null,
            (success) =>
            {
                if (success)
                {
                    UIManager.Instance.CloseAllWindow();
                    UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
                    {
                        win.Open(GameManager.Instance.CurrentDiamond * 5, UIAwardShow.AwardSource.DoubleDiamond);
                        win.OnCloseOpen = () =>
                        {
                            GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                            UIManager.Instance.CloseAllWindow();
                            UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                        };
                    });
                }
            });

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Only the completion callback is given to the purchase request. After the award window
    /// closes, the next level starts and the main menu opens.
    /// </summary>
    public void ButtonEvent_NoAds()
    {
        RenveVanHelper.Track("buttonPopup", 1, 4);
        ShopManager.RequestPurchase("NoAds", 1, () =>
        {
            UIManager.Instance.CloseAllWindow();
            UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
            {
                win.Open();
                win.OnCloseOpen = () =>
                {
                    GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                    UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                };
            });
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// On ad success every panel is hidden so the chest animation is visible. OpenChest is then
    /// invoked by name after the clip length, so renaming that method would silently break this
    /// step.
    /// </summary>
    public void ButtonEvent_OpenChest()
    {
        if (m_Chest != null)
        {
            RenveVanHelper.Track("buttonPopup", 1, (int)WinType.OpenChest);
            AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.OverOpenChest, null,
                (success) =>
                {
                    if (success)
                    {
                        Root_Win.SetActive(false);
                        Root_Lose.SetActive(false);
                        Root_Top.SetActive(false);
                        Root_Bottom.SetActive(false);
                        Animation anim = m_Chest.GetComponentInChildren<Animation>();
                        anim.Play();
                        Invoke("OpenChest", anim.clip.length);
                    }
                });
        }
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
    /// <summary>
    /// On success this window is replaced by the turntable window, which is opened with true.
    /// </summary>
    public void ButtonEvent_Turntable()
    {
        RenveVanHelper.Track("buttonPopup", 1, (int)WinType.Turntable);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.OverTurntable, null,
            (success) =>
            {
                if (success)
                {
                    UIManager.Instance.CloseAllWindow();
                    UIManager.Instance.OpenWindow<UITurntable>(EUIName.Turntable, (UITurntable win) =>
                        {
                            win.Open(true);
                        });
                }
            });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Called through Invoke once the chest animation ends. It always awards a fixed 300 diamonds,
    /// whatever the level paid.
    /// </summary>
    void OpenChest()
    {
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
        {
            win.Open(300, UIAwardShow.AwardSource.ChestDiamond);
            win.OnCloseOpen = () =>
            {
                GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                UIManager.Instance.CloseAllWindow();
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
    }

    /// <summary>
    /// Starts the theme unlock presentation; the reward itself is claimed through
    /// ButtonEvent_ThemeGet.
    /// </summary>
    public void ButtonEvent_OpenThemeGet()
    {
        StartCoroutine(ShowThemeUnlock());
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// On ad success the stored m_CurrentTheme is passed to the award window, and closing that
    /// window moves on to the next level.
    /// </summary>
    public void ButtonEvent_ThemeGet()
    {
        RenveVanHelper.Track("buttonPopup", 1, 5);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.OverThemeGet, null,
            (success) =>
            {
                if (success)
                {
                    UIManager.Instance.CloseAllWindow();
                    UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
                        {
                            win.Open(m_CurrentTheme);
                            win.OnCloseOpen = () =>
                            {
                                GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
                                UIManager.Instance.CloseAllWindow();
                                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
                            };
                        });
                }
            });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Progress is in percent (0 to 100). After a 0.5 s pause, WaitWhile runs the lambda once per
    /// frame for 0.5 s, moving bar and label from m_OldThemeProgress to newProgress.
    /// </summary>
    IEnumerator UpdateThemeProgress(int newProgress)
    {
        yield return new WaitForSeconds(0.5f);
        int value;
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            duration += Time.deltaTime;
            // The int cast truncates. Going from 40 to 60, duration 0.25 gives 50%.
            value = (int)Mathf.Lerp(m_OldThemeProgress, newProgress, duration / 0.5f);
            Im_ThemeProgress.fillAmount = (float)value / 100;
            Label_ThemeProgress.text = value + "%";
            return duration < 0.5f;
        });
        // The final assignment lands exactly on newProgress, since the last frame's truncated
        // value can fall short.
        Im_ThemeProgress.fillAmount = (float)newProgress / 100;
        Label_ThemeProgress.text = newProgress + "%";
    }

    /// <summary>
    /// Clears the result screen, then spends 0.5 s sliding Root_Theme to x = 0, removing its
    /// rotation and growing it from 518×704 to 710×1015. It shows the claim button, and 3 seconds
    /// later the continue button.
    /// </summary>
    IEnumerator ShowThemeUnlock()
    {
        RenveVanHelper.Track("buttonPopup", 0, 5);
        // Darkens the mask to an alpha of 180/255 behind the theme panel.
        Im_Mask.color = new Color(0, 0, 0, 180f / 255);
        Im_ThemeProgress.transform.parent.gameObject.SetActive(false);
        Im_ThemePreview.gameObject.SetActive(true);
        Root_Top.SetActive(false);
        Root_Win.SetActive(false);
        Root_Lose.SetActive(false);
        Root_Bottom.SetActive(true);
        Btn_ContinueLose.gameObject.SetActive(false);
        RI_Chest.gameObject.SetActive(false);
        Btn_MoreDiamond.gameObject.SetActive(false);
        Btn_NoAds.gameObject.SetActive(false);
        Btn_OpenChest.gameObject.SetActive(false);
        Btn_Turntable.gameObject.SetActive(false);
        Btn_Skip.gameObject.SetActive(false);
        Btn_ContinueNormal.gameObject.SetActive(false);
        Btn_ContinueWin.gameObject.SetActive(false);
        Btn_ThemeGet.gameObject.SetActive(false);
        Btn_OpenThemeGet.gameObject.SetActive(false);
        Label_GetDiamond.transform.parent.gameObject.SetActive(false);
        float duration = 0;
        // Start values are captured once, before the loop, so every frame interpolates from the
        // same origin.
        Vector3 nowPos = Root_Theme.transform.localPosition;
        Vector3 targetPos = Root_Theme.transform.localPosition;
        targetPos.x = 0;
        Vector3 nowEuler = Root_Theme.transform.localEulerAngles;
        Root_Theme.GetComponent<Animation>().Play();
        yield return new WaitWhile(() =>
        {
            duration += Time.deltaTime;
            // On the last frame t can pass 1, but Vector3.Lerp and Mathf.Lerp clamp it, so the
            // panel stops at its target.
            float t = duration / 0.5f;
            Root_Theme.transform.localPosition = Vector3.Lerp(nowPos, targetPos, t);
            Root_Theme.transform.localEulerAngles = Vector3.Lerp(nowEuler, Vector3.zero, t);
            Root_Theme.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Lerp(518, 710, t));
            Root_Theme.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Lerp(704, 1015, t));
            return duration < 0.5f;
        });
        Btn_ThemeGet.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        Btn_ContinueWin.gameObject.SetActive(true);
        // Enables the button's Animation component once the button is shown.
        Btn_ContinueWin.GetComponent<Animation>().enabled = true;
    }

    /// <summary>
    /// Opens the same store page used by the first-time rating prompt in Open.
    /// </summary>
    public void ButtonEvent_Rate()
    {
        Common.PlaySoundEffect("Common:button");
        Application.OpenURL("market://details?id=com.example.rollingdomino");
    }

    public void ButtonEvent_Share()
    {
        TUtility.Vibrate(1);
        Common.PlaySoundEffect("Common:button");
        UIManager.GameShare();
    }

    public void ButtonEvent_Rank()
    {
        Common.PlaySoundEffect("Common:button");
    }
}
