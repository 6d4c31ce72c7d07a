/*
 * Runs the daily login reward window: it lays out one item per configured login award, masks
 * earlier days as claimed, highlights today's award and reveals the claim buttons once the items
 * have appeared. A first claim through GetAward shows the award (for chest coins, after the chest
 * animation). When that award window closes, ShowSecondGet moves the highlight to the next day and
 * offers it through a rewarded video or a decline button. m_GetAwardCount drives the flow: at 1
 * the second offer is shown, and at 2 closing the award window closes all windows. Steps report to
 * RenveVanHelper.Track with numeric event codes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILogin : UIWindowBase
{
    /// <summary>
    /// Items are stored in award order, so an award index is also a list index for SetCurrentItem.
    /// </summary>
    private List<LoginItem> List_Item = new List<LoginItem>();

    public LoginItem Obj_Item;

    public Image Im_BG;

    public Transform Root_PlayerInfo;

    public Transform Root_Grid;

    public Text Label_Day;

    public Text Label_Double;

    public Button Btn_Double;

    public Button Btn_Get;

    public Button Btn_VideoGet;

    public Button Btn_NoThanks;

    public Button Btn_GetItSmall;

    public RawImage RI_Chest;

    /// <summary>
    /// Highlighted item whose award the next claim grants; GetAward and the award-window callbacks
    /// read its config.
    /// </summary>
    private LoginItem m_CurrentItem;

    private PlayerInfoItem m_Info;

    /// <summary>
    /// Chest model created on the first chest claim and reused afterwards; Close destroys it.
    /// </summary>
    private GameObject m_Chest;

    /// <summary>
    /// Claims made in this window: 0 before any, 1 after the first, 2 after the second.
    /// ShowBottomButton and the award-window callbacks branch on it.
    /// </summary>
    private int m_GetAwardCount;

    /// <summary>
    /// One-based day number sent with the tracking events, e.g. dayIndex 2 gives 3.
    /// </summary>
    private int m_CurrentLoginAwardIndex;

    /// <summary>
    /// These two fields hold the skin key and coin total of the latest claim. GetAward resets them,
    /// and the tracking call that follows it reads them.
    /// </summary>
    private string m_GetSkin = string.Empty;

    private int m_GetTotalDiamond;

    private void Start()
    {
        Debug.Log("UILoing_0");
        Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
        Debug.Log("UILoing_0-1");
        // Wraps the stored login index into the award table: with 7 awards and a stored index of
        // 9, dayIndex is 2 and the label shows day 3.
        int dayIndex = GameData.GetLoginAwardIndex() % AwardSetting.Instance.LoginAward.Length;
        Debug.Log("UILoing_0-2");
        m_CurrentLoginAwardIndex = dayIndex + 1;
        if (dayIndex >= AwardSetting.Instance.LoginAward.Length)
        {
            Close();
            return;
        }
        Debug.Log("UILoing_0-3");
        m_Info = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        m_Info.Init(UIShop.GotoIAPSource.None);
        Debug.Log("UILoing_1");
        Label_Day.text = string.Format(LocalizationSetting.Instance.GetString("2028"), dayIndex + 1);
        // Items before today's are masked as already claimed. Each item gets 0.07 s times its
        // index, the same step used to time the buttons below.
        for (int i = 0; i < AwardSetting.Instance.LoginAward.Length; i++)
        {
            LoginItem loginItem = UnityEngine.Object.Instantiate(Obj_Item, Root_Grid);
            loginItem.Init(i, AwardSetting.Instance.LoginAward[i], i * 0.07f);
            if (i < dayIndex)
            {
                loginItem.Im_Mask.gameObject.SetActive(true);
            }
            List_Item.Add(loginItem);
        }
        // Today's item must be current before ShowBottomButton runs, since the buttons shown
        // depend on its award type.
        SetCurrentItem(List_Item[dayIndex]);
        Debug.Log("UILoing_2");
        // All claim buttons start hidden and appear only when ShowBottomButton runs after length ×
        // 0.07 s, e.g. 0.49 s for 7 awards.
        Btn_Double.gameObject.SetActive(false);
        Btn_Get.gameObject.SetActive(false);
        Btn_NoThanks.gameObject.SetActive(false);
        Btn_VideoGet.gameObject.SetActive(false);
        Btn_GetItSmall.gameObject.SetActive(false);
        Debug.Log("UILoing_3");
        Invoke("ShowBottomButton", AwardSetting.Instance.LoginAward.Length * 0.07f);
        // Event 0 records the window opening; the claim values are still 0 and empty here.
        RenveVanHelper.Track("dailyReward", 0, m_CurrentLoginAwardIndex, m_GetTotalDiamond, m_GetSkin);
    }

    /// <summary>
    /// Moves the highlight: the previous item loses it and is masked as claimed. For coin awards
    /// the double label shows twice the value, e.g. 50 becomes +100; for skins the label keeps its
    /// earlier text.
    /// </summary>
    private void SetCurrentItem(LoginItem item)
    {
        if (m_CurrentItem != null)
        {
            m_CurrentItem.Im_Current.gameObject.SetActive(false);
            m_CurrentItem.Im_Mask.gameObject.SetActive(true);
        }
        m_CurrentItem = item;
        m_CurrentItem.Im_Current.gameObject.SetActive(true);
        if (m_CurrentItem.m_Config.AwardType == EAwarType.Coin)
        {
            Label_Double.text = "+" + m_CurrentItem.m_Config.Value * 2;
        }
    }

    /// <summary>
    /// Picks the buttons for the current state. After the first claim, only the video claim and the
    /// decline are offered. Before it, a plain coin award offers the doubling ad or the small get
    /// button, while a chest coin or a skin offers only the plain get button.
    /// </summary>
    private void ShowBottomButton()
    {
        if (m_GetAwardCount == 1)
        {
            Btn_VideoGet.gameObject.SetActive(true);
            Btn_Double.gameObject.SetActive(false);
            Btn_Get.gameObject.SetActive(false);
            Btn_NoThanks.gameObject.SetActive(true);
            Btn_GetItSmall.gameObject.SetActive(false);
            return;
        }
        switch (m_CurrentItem.m_Config.AwardType)
        {
            case EAwarType.Coin:
                if (m_CurrentItem.m_Config.IsChestAward)
                {
                    Btn_VideoGet.gameObject.SetActive(false);
                    Btn_Double.gameObject.SetActive(false);
                    Btn_Get.gameObject.SetActive(true);
                    Btn_NoThanks.gameObject.SetActive(false);
                    Btn_GetItSmall.gameObject.SetActive(false);
                }
                else
                {
                    Btn_VideoGet.gameObject.SetActive(false);
                    Btn_Double.gameObject.SetActive(true);
                    Btn_Get.gameObject.SetActive(false);
                    Btn_NoThanks.gameObject.SetActive(false);
                    Btn_GetItSmall.gameObject.SetActive(true);
                }
                break;
            case EAwarType.Skin:
                Btn_VideoGet.gameObject.SetActive(false);
                Btn_Double.gameObject.SetActive(false);
                Btn_Get.gameObject.SetActive(true);
                Btn_NoThanks.gameObject.SetActive(false);
                Btn_GetItSmall.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The chest is instantiated without a parent, so it is outside this window's hierarchy and has
    /// to be destroyed here.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (m_Chest != null)
        {
            UnityEngine.Object.Destroy(m_Chest);
        }
    }

    /// <summary>
    /// Grants the current item. All buttons are hidden first, so a second tap can't claim again
    /// while the award shows. The count is raised before the award-window callback runs, so that
    /// callback sees 1 on the first claim (leading to ShowSecondGet) and 2 on the second (closing
    /// all windows).
    /// </summary>
    private void GetAward(bool isDouble)
    {
        m_GetTotalDiamond = 0;
        m_GetSkin = string.Empty;
        Btn_VideoGet.gameObject.SetActive(false);
        Btn_Double.gameObject.SetActive(false);
        Btn_Get.gameObject.SetActive(false);
        Btn_NoThanks.gameObject.SetActive(false);
        Btn_GetItSmall.gameObject.SetActive(false);
        m_GetAwardCount++;
        switch (m_CurrentItem.m_Config.AwardType)
        {
            case EAwarType.Coin:
                if (m_CurrentItem.m_Config.IsChestAward)
                {
                    // Chest coin path: shows the chest view and plays its animation, then
                    // ShowChestToGetAward opens the award window once the clip has played.
                    RI_Chest.transform.parent.gameObject.SetActive(true);
                    if (m_Chest == null)
                    {
                        m_Chest = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Unit/Chest"));
                    }
                    // Makes the chest image as wide as it is tall.
                    RI_Chest.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, RI_Chest.rectTransform.rect.height);
                    Animation chestAnimation = m_Chest.GetComponentInChildren<Animation>();
                    chestAnimation.Play();
                    Invoke("ShowChestToGetAward", chestAnimation.clip.length);
                }
                else
                {
                    UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, delegate(UIAwardShow win)
                    {
                        // The value is doubled only when the double button made the claim, e.g. a
                        // value of 50 gives 100.
                        int value = m_CurrentItem.m_Config.Value * (isDouble ? 2 : 1);
                        win.Open(value, UIAwardShow.AwardSource.LoginDiamond, true);
                        if (m_GetAwardCount >= 2)
                        {
                            win.OnCloseOpen = delegate
                            {
                                UIManager.Instance.CloseAllWindow();
                            };
                        }
                        else
                        {
                            win.OnCloseOpen = delegate
                            {
                                ShowSecondGet();
                            };
                        }
                    });
                }
                // Set at once, outside the window callback, so the Track call after GetAward reads
                // this claim's amount; the chest path records its value here too.
                m_GetTotalDiamond = m_CurrentItem.m_Config.Value * (isDouble ? 2 : 1);
                break;
            case EAwarType.Skin:
                UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, delegate(UIAwardShow win)
                {
                    win.Open(m_CurrentItem.m_Config.Skin, false, UIAwardShow.AwardSource.LoginSkin, ESkinUnlockTypeMT.Login, true);
                    if (m_GetAwardCount >= 2)
                    {
                        win.OnCloseOpen = delegate
                        {
                            UIManager.Instance.CloseAllWindow();
                        };
                    }
                    else
                    {
                        win.OnCloseOpen = delegate
                        {
                            ShowSecondGet();
                        };
                    }
                });
                m_GetSkin = m_CurrentItem.m_Config.Skin.Key;
                break;
        }
        // Both calls run after every claim, the second one included.
        GameData.SetLoginAwardIndex();
        GameData.SetLoginAwardGet(true);
    }

    /// <summary>
    /// Hides the chest view and shows the chest's coin value undoubled, with the same close
    /// handling as the other award windows.
    /// </summary>
    private void ShowChestToGetAward()
    {
        RI_Chest.transform.parent.gameObject.SetActive(false);
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, delegate(UIAwardShow win)
        {
            win.Open(m_CurrentItem.m_Config.Value, UIAwardShow.AwardSource.LoginDiamond, true);
            if (m_GetAwardCount >= 2)
            {
                win.OnCloseOpen = delegate
                {
                    UIManager.Instance.CloseAllWindow();
                };
            }
            else
            {
                win.OnCloseOpen = delegate
                {
                    ShowSecondGet();
                };
            }
        });
    }

    /// <summary>
    /// Called when the first award window closes and moves to the day after the current one. If the
    /// current item was the last award, e.g. index 6 of 7, the window closes instead of offering a
    /// second claim.
    /// </summary>
    private void ShowSecondGet()
    {
        m_Info.gameObject.SetActive(true);
        int nextIndex = m_CurrentItem.Index + 1;
        if (nextIndex >= AwardSetting.Instance.LoginAward.Length)
        {
            Close();
            return;
        }
        SetCurrentItem(List_Item[nextIndex]);
        ShowBottomButton();
    }

    /// <summary>
    /// Event 2 records the request and event 5 a watched ad; the doubled claim happens only when
    /// the ad reports success. Button sound and vibration play at once, whatever the ad result.
    /// </summary>
    public void ButtonEvent_Double()
    {
        RenveVanHelper.Track("dailyReward", 2, m_CurrentLoginAwardIndex, 0, string.Empty);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.LoginDouble, null, delegate(bool success)
        {
            if (success)
            {
                GetAward(true);
                RenveVanHelper.Track("dailyReward", 5, m_CurrentLoginAwardIndex, m_GetTotalDiamond, m_GetSkin);
            }
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Second-claim button: events 3 and 6 mirror the double button, and a successful ad grants the
    /// next item undoubled.
    /// </summary>
    public void ButtonEvent_VIdeoGet()
    {
        RenveVanHelper.Track("dailyReward", 3, m_CurrentLoginAwardIndex, 0, string.Empty);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.LoginVideoGet, null, delegate(bool success)
        {
            if (success)
            {
                GetAward(false);
                RenveVanHelper.Track("dailyReward", 6, m_CurrentLoginAwardIndex, m_GetTotalDiamond, m_GetSkin);
            }
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Free claim; event 1 is tracked after GetAward so it carries the granted amount or skin.
    /// </summary>
    public void ButtonEvent_Get()
    {
        GetAward(false);
        RenveVanHelper.Track("dailyReward", 1, m_CurrentLoginAwardIndex, m_GetTotalDiamond, m_GetSkin);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Declines the second offer; event 4 is sent with no award values.
    /// </summary>
    public void ButtonEvent_NoThanks()
    {
        Close();
        RenveVanHelper.Track("dailyReward", 4, m_CurrentLoginAwardIndex, 0, string.Empty);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }
}
