using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turntable offered on the result screen. A spin picks its prize by weight, turns the wheel to
/// that slot and shows the prize in UIAwardShow; one more spin can be had by a video.
/// </summary>
public class UITurntable : UIWindowBase
{
    #region UI Property
    public Image Im_BG;
    public Transform Root_PlayerInfo;
    /// <summary>
    /// The disc that turns; the slots are its children.
    /// </summary>
    public Transform Root_Wheel;
    public TurntableItem[] m_Items;

    public Button Btn_Turn;
    public Button Btn_TurnMore;
    public Button Btn_Close;

    public float m_TurnDuration = 3f;
    public int m_TurnRounds = 5;
    #endregion

    #region Property
    private bool b_CanTurn = false;
    private bool b_IsTurning = false;
    private bool b_IsTurnMoreUsed = false;
    private int m_TurnCount = 0;
    private int m_GetTotalDiamond = 0;
    private string m_GetSkin = string.Empty;
    #endregion

    /// <summary>
    /// paid: this spin was already paid for by the video. Otherwise only the free spin, which
    /// GameData records once it is used, can be had.
    /// </summary>
    public void Open(bool paid)
    {
        Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
        PlayerInfoItem item = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        item.Init(UIShop.GotoIAPSource.None);

        b_CanTurn = paid || !GameData.GetTurntablePlayed();
        InitItems();
        UpdateButton();
        RenveVanHelper.Track("turntable", 0, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
    }

    /// <summary>
    /// The first slot takes a random skin the player does not own yet, if there is one; the other
    /// slots take the coin awards in order.
    /// </summary>
    void InitItems()
    {
        List<AwardConfig> tempList_Skin = new List<AwardConfig>();
        foreach (AwardConfig award in AwardSetting.Instance.Turntable_Skin)
        {
            if (!SkinManager.Instance.CheckOwnSkin(award.Skin))
            {
                tempList_Skin.Add(award);
            }
        }

        int coinIndex = 0;
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].m_IsSureGetAward = false;
            if (i == 0 && tempList_Skin.Count > 0)
            {
                m_Items[i].Init(tempList_Skin[Random.Range(0, tempList_Skin.Count)]);
            }
            else
            {
                m_Items[i].Init(AwardSetting.Instance.Turntable_Coin[coinIndex]);
                coinIndex++;
            }
        }
    }

    void UpdateButton()
    {
        Btn_Turn.gameObject.SetActive(!b_IsTurning && b_CanTurn);
        Btn_TurnMore.gameObject.SetActive(!b_IsTurning && !b_CanTurn && !b_IsTurnMoreUsed);
        Btn_Close.gameObject.SetActive(!b_IsTurning && !b_CanTurn);
    }

    IEnumerator Turn()
    {
        b_IsTurning = true;
        b_CanTurn = false;
        m_TurnCount++;
        GameData.SetTurntablePlayed();
        UpdateButton();

        AwardConfig[] awards = new AwardConfig[m_Items.Length];
        for (int i = 0; i < m_Items.Length; i++)
        {
            awards[i] = m_Items[i].m_Config;
        }
        int index = TUtility.GetRandomAwardByWeight(awards);
        m_Items[index].m_IsSureGetAward = true;
        RenveVanHelper.Track("turntable", 1, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
        Common.PlaySoundEffect("Common:turntable");

        // The wheel makes whole rounds and stops where the prize slot's own angle is turned back
        // to the pointer at the top; it slows down towards the end.
        float startAngle = Root_Wheel.localEulerAngles.z;
        float endAngle = m_TurnRounds * 360f - m_Items[index].transform.localEulerAngles.z;
        float duration = 0;
        yield return new WaitWhile(() =>
        {
            duration += Time.deltaTime;
            float t = Mathf.Clamp01(duration / m_TurnDuration);
            t = 1 - (1 - t) * (1 - t) * (1 - t);
            Root_Wheel.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startAngle, endAngle, t));
            return duration < m_TurnDuration;
        });
        Root_Wheel.localEulerAngles = new Vector3(0, 0, endAngle % 360f);

        ShowAward(m_Items[index].m_Config);
    }

    void ShowAward(AwardConfig award)
    {
        UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) =>
        {
            switch (award.AwardType)
            {
                case EAwarType.Coin:
                    win.Open(award.Value, UIAwardShow.AwardSource.TurntableDiamond);
                    m_GetTotalDiamond += award.Value;
                    break;

                case EAwarType.Skin:
                    win.Open(award.Skin, false, UIAwardShow.AwardSource.TurntableSkin, ESkinUnlockTypeMT.Turntable);
                    m_GetSkin = award.Skin.Key;
                    break;
            }
            win.OnCloseOpen = () =>
            {
                // A won skin leaves the wheel, so the slots are filled again for the next spin.
                b_IsTurning = false;
                InitItems();
                UpdateButton();
            };
        });
        RenveVanHelper.Track("turntable", 2, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
    }

    #region Button Event

    public void ButtonEvent_Turn()
    {
        StartCoroutine(Turn());
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    public void ButtonEvent_TurnMore()
    {
        RenveVanHelper.Track("turntable", 3, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.TurntableTurnMore, null, (success) =>
        {
            if (success)
            {
                b_IsTurnMoreUsed = true;
                b_CanTurn = true;
                UpdateButton();
                RenveVanHelper.Track("turntable", 4, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
            }
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    /// <summary>
    /// Leaving goes on to the next level and the main menu, as the other result offers do.
    /// </summary>
    public void ButtonEvent_Close()
    {
        RenveVanHelper.Track("turntable", 5, m_TurnCount, m_GetTotalDiamond, m_GetSkin);
        GameManager.Instance.StartLevel(LevelSetting.Instance.GetLevelByIndex(GameManager.Instance.m_CurrentLevel.Index + 1));
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate(1);
    }

    #endregion
}
