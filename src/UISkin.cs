/*
 * Runs the ball-skin selection window as a set of swipeable pages, each tied to one entry of
 * SkinSetting's page list. Start builds only the active pages, each with its own page-dot, and
 * then selects the skin in use. After that, CenterOnChild's OnCenterEnter sets m_NowPage, and each
 * selection or purchase goes through SetSkinSelect, which marks an owned skin as the one in use
 * and refreshes the bottom buttons for the current page's type. Coin purchases buy either a chosen
 * skin or a random unowned skin from the current page; a random purchase is decided and charged
 * before its coroutine runs the shuffle highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISkin : UIWindowBase
{
    #region Static
    public static UISkin Instance { get; private set; }
    #endregion

    #region UI Property
    public SkinPage Obj_SkinPage;
    public Image Obj_PagePoint;
    public Image Im_BG;
    public Image Im_TopMask;
    public Transform Root_PagePoint;
    public Transform Root_PlayerInfo;
    public ScrollRect m_ScrollRect;
    public CenterOnChild m_CenterOnChild;

    public Button Btn_Using;
    public Button Btn_Buy;
    public Button Btn_VideoCoin;
    public Button Btn_BuyRandom;
    public Button Btn_BuyLuckyBundle;

    public Text Label_BtnBuy;
    public Text Label_TabName;
    public Text Label_BtnBuyRandom;

    public Sprite[] Sp_PagePoint;

    public Image[] Im_Key;

    public GameObject[] Root_BottomType;
    #endregion

    #region Property
    /// <summary>
    /// These two lists are filled in step, one entry per active page, so the same index works for a
    /// page and for its dot.
    /// </summary>
    List<SkinPage> List_SkinPage = new List<SkinPage>();
    List<Image> List_PagePoint = new List<Image>();
    private int m_NowPage = 0;

    private SkinItem m_SelectSkinItem;
    private SkinItem m_UseSkinItem;
    private ShowSkinControl m_ShowSkinControl;

    /// <summary>
    /// Instance is set in Awake, so other scripts can reach this window before its Start has built
    /// the pages.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }
    #endregion
    private void Start()
    {
        Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
        PlayerInfoItem item = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        item.Init(UIShop.GotoIAPSource.SkinTopRightDiamond);

        int defaultPageIndex = -1;
        // Counts only active pages, so the index given to Init matches the page's position in
        // List_SkinPage. Example: with three configs and the second inactive, config 0 gets 0,
        // config 1 gets 1 but is dropped, and config 2 also gets 1 and becomes list entry 1.
        int realPageIndex = 0;
        for (int i = 0; i < SkinSetting.Instance.pages.Length; i++)
        {
            SkinPage page = GameObject.Instantiate<SkinPage>(Obj_SkinPage, m_ScrollRect.content);
            page.Init(realPageIndex, SkinSetting.Instance.pages[i]);
            if (page.gameObject.activeSelf)
            {
                realPageIndex++;
                List_SkinPage.Add(page);
                List_PagePoint.Add(GameObject.Instantiate<Image>(Obj_PagePoint, Root_PagePoint));
            }
            // Only the first active page that holds the skin in use sets the starting page;
            // realPageIndex has already been incremented, hence the minus one.
            if (defaultPageIndex < 0 && page.gameObject.activeSelf)
            {
                foreach (SkinConfig skinConfig in SkinSetting.Instance.pages[i].skins)
                {
                    if (skinConfig.Key == GameData.GetSkinUse())
                    {
                        defaultPageIndex = realPageIndex - 1;
                        break;
                    }
                }
            }
        }
        SkinItem skinItem = null;
        for (int i = 0; i < List_SkinPage.Count; i++)
        {
            skinItem = List_SkinPage[i].GetItem(GameData.GetSkinUse());
            if (skinItem != null)
                break;
        }
        // If no active page holds the skin in use, the default skin is looked up on the first
        // active page.
        if (skinItem == null)
        {
            skinItem = List_SkinPage[0].GetItem(SkinSetting.Instance.DefaultSkin.Key);
        }
        // Called while m_NowPage is still 0, so the first bottom-button update uses the first
        // page's type.
        SetSkinSelect(skinItem);
        m_CenterOnChild.OnCenterEnter += OnCenterEnter;
        m_CenterOnChild.Init();
        m_CenterOnChild.MoveToSelect(defaultPageIndex);

        // Shows as many key icons as keys owned. For example, 2 keys with 3 icons shows icons 0
        // and 1.
        for (int i = 0; i < Im_Key.Length; i++)
        {
            Im_Key[i].gameObject.SetActive(i < GameData.GetOwnKey());
        }

    }
    /// <summary>
    /// The preview object is created once from Resources and reused for each skin shown; Close
    /// destroys it.
    /// </summary>
    private void ShowSkin(string key)
    {
        if (m_ShowSkinControl == null)
        {
            m_ShowSkinControl = Instantiate(Resources.Load<ShowSkinControl>("UI/Unit/ShopBallSkin"));
        }
        m_ShowSkinControl.ShowSkin(SkinSetting.Instance.GetSkinData(key).Prefab);
    }
    private void OnCenterEnter(GameObject obj)
    {
        // Takes the page index from the centered object's name; int.Parse throws if that name is
        // not a whole number.
        m_NowPage = int.Parse(obj.name);
        for (int i = 0; i < List_SkinPage.Count; i++)
        {
            // Sprite 0 marks the current page's dot, and sprite 1 marks every other dot.
            List_PagePoint[i].sprite = Sp_PagePoint[m_NowPage == i ? 0 : 1];
        }
        Label_TabName.text = List_SkinPage[m_NowPage].m_Config.title;
        UpdateBottomButtom();
    }
    /// <summary>
    /// Selecting a skin that is not owned only previews and highlights it. Selecting an owned skin
    /// that is not already in use also stores it as the skin in use and applies it to the ball in
    /// the game. Reselecting the same item skips the preview reload but still reruns the ownership
    /// check, which is how a purchase turns into use.
    /// </summary>
    public void SetSkinSelect(SkinItem item)
    {
        if (item != m_SelectSkinItem)
        {
            ShowSkin(item.m_Config.Key);
        }

        if (m_SelectSkinItem != null)
        {
            m_SelectSkinItem.IsSelect = false;
        }
        m_SelectSkinItem = item;
        m_SelectSkinItem.IsSelect = true;

        if (SkinManager.Instance.CheckOwnSkin(m_SelectSkinItem.m_Config))
        {
            if (m_UseSkinItem == null || m_SelectSkinItem.m_Config.Key != m_UseSkinItem.m_Config.Key)
            {
                if (m_UseSkinItem != null)
                {
                    m_UseSkinItem.IsUse = false;
                }

                m_UseSkinItem = item;
                m_UseSkinItem.IsUse = true;
                GameData.SetSkinUse(m_SelectSkinItem.m_Config.Key);
                GameManager.Instance.UpdateBallSkin();
            }
        }
        UpdateBottomButtom();
    }

    /// <summary>
    /// Hides every bottom panel, then shows the one for the current page's type: index 0 for buy
    /// pages, 1 for key pages and 2 for gift pages.
    /// </summary>
    private void UpdateBottomButtom()
    {
        foreach (var item in Root_BottomType)
        {
            item.SetActive(false);
        }
        switch (List_SkinPage[m_NowPage].m_Config.pageType)
        {
            case ESkinPageType.Buy:
                bool ownSkin = SkinManager.Instance.CheckOwnSkin(m_SelectSkinItem.m_Config);
                bool skinInPage = List_SkinPage[m_NowPage].CheckItemInPage(m_SelectSkinItem);
                Btn_Buy.gameObject.SetActive(!ownSkin);
                Btn_Using.gameObject.SetActive(ownSkin);
                Btn_BuyRandom.gameObject.SetActive(false);
                Label_BtnBuy.text = "" + m_SelectSkinItem.m_Config.Price;
                // A buy button that can be afforded is shown only when the selected skin sits on
                // this page; one that can't be afforded stays visible but disabled. Example: the
                // selected skin is on another page, costs 100 and 200 coins are owned, so the
                // button is hidden.
                Btn_Buy.interactable = GameData.GetCoin() >= m_SelectSkinItem.m_Config.Price;
                if (Btn_Buy.interactable)
                {
                    if (Btn_Buy.gameObject.activeSelf)
                        Btn_Buy.gameObject.SetActive(skinInPage);
                }
                Root_BottomType[0].SetActive(true);
                break;
            case ESkinPageType.Key:
                Root_BottomType[1].SetActive(true);
                break;
            case ESkinPageType.Gift:
                // The lucky bundle button stays enabled only while this page still has skins that
                // are not owned.
                Btn_BuyLuckyBundle.interactable = List_SkinPage[m_NowPage].GetNoOwnSkin().Length > 0;
                Root_BottomType[2].SetActive(true);
                break;
        }
    }
    /// <summary>
    /// The preview object is instantiated without a parent, so it has to be destroyed here or it
    /// stays in the scene after the window closes.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (m_ShowSkinControl != null)
        {
            Destroy(m_ShowSkinControl.gameObject);
        }
    }


    #region Button Event

    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();

    }

    public void ButtonEvent_Buy()
    {
        if (GameData.GetCoin() < m_SelectSkinItem.m_Config.Price)
            return;
        // The price is passed negated, while the video reward passes a positive 150.
        GameData.SetCoin(-m_SelectSkinItem.m_Config.Price);
        SkinManager.Instance.AddSkin(ESkinLimitType.Own, m_SelectSkinItem.m_Config.Key, 0, ESkinUnlockTypeMT.CoinBuy, m_SelectSkinItem.m_Config.Price);
        m_SelectSkinItem.IsLock = false;
        // Reselecting the item that was just unlocked makes SetSkinSelect treat it as owned and
        // put it in use.
        SetSkinSelect(m_SelectSkinItem);

        ParticleSystem effect = Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Particles/UnlockSkin"), m_SelectSkinItem.transform);
        effect.transform.localPosition = Vector3.zero;
        // The unlock particle removes itself once its main duration has passed.
        Destroy(effect.gameObject, effect.main.duration);

        RenveVanHelper.Track("useDiamond", new object[] { m_SelectSkinItem.m_Config.Price, 1, m_SelectSkinItem.m_Config.Key, GameData.GetCoin() });

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }



    /// <summary>
    /// The result is already chosen and paid for by the caller; this coroutine only plays it out.
    /// The mask and the disabled button block further input until it ends.
    /// </summary>
    private IEnumerator RandomBuySkin(SkinItem[] items, SkinItem getItem)
    {
        Im_TopMask.gameObject.SetActive(true);
        Btn_BuyRandom.interactable = false;

        SkinItem lastItem = null;
        SkinItem nowItem = items[Random.Range(0, items.Length)];
        if (items.Length > 1)
        {
            // Random.Range with ints excludes the upper bound, so n candidates give 2n to 3n-1
            // hops. For example, 4 items give 8 to 11.
            int showTimes = Random.Range(items.Length * 2, items.Length * 3);
            while (showTimes > 0)
            {
                if (lastItem != null)
                {
                    lastItem.Im_SelectRandom.gameObject.SetActive(false);
                }
                nowItem.Im_SelectRandom.gameObject.SetActive(true);
                lastItem = nowItem;
                showTimes--;
                yield return new WaitForSeconds(0.01f);
                // Draws again on each frame until the pick differs from the last highlighted item,
                // so the highlight never stays on one item for two hops in a row.
                yield return new WaitUntil(() =>
                 {
                     nowItem = items[Random.Range(0, items.Length)];
                     return lastItem != nowItem;
                 });
            }
        }

        // The last shuffled highlight is ignored; the highlight is cleared and the skin picked in
        // advance is unlocked and selected.
        nowItem = getItem;
        if (lastItem != null)
        {
            lastItem.Im_SelectRandom.gameObject.SetActive(false);
        }
        nowItem.Im_SelectRandom.gameObject.SetActive(false);

        getItem.IsLock = false;
        SetSkinSelect(getItem);

        ParticleSystem effect = Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Particles/UnlockSkin"), getItem.transform);
        effect.transform.localPosition = Vector3.zero;
        Destroy(effect.gameObject, effect.main.duration);

        Btn_BuyRandom.interactable = true;
        Im_TopMask.gameObject.SetActive(false);
        UpdateBottomButtom();
    }

    public void ButtonEvent_BuyRandom()
    {
        // The random buy price is the current page's config value, not a skin's price.
        if (GameData.GetCoin() < List_SkinPage[m_NowPage].m_Config.value)
            return;
        var allNoOwnSkins = List_SkinPage[m_NowPage].GetNoOwnSkin();
        if (allNoOwnSkins.Length > 0)
        {
            // The winner is picked, charged, granted and tracked here, before the animation
            // starts. With no unowned skins, nothing is charged, but the click sound still plays.
            SkinItem getItem = allNoOwnSkins[Random.Range(0, allNoOwnSkins.Length)];
            GameData.SetCoin(-List_SkinPage[m_NowPage].m_Config.value);
            SkinManager.Instance.AddSkin(ESkinLimitType.Own, getItem.m_Config.Key, 0, ESkinUnlockTypeMT.CoinBuy, List_SkinPage[m_NowPage].m_Config.value);
            RenveVanHelper.Track("useDiamond", new object[] { List_SkinPage[m_NowPage].m_Config.value, 1, getItem.m_Config.Key, GameData.GetCoin() });

            StartCoroutine(RandomBuySkin(allNoOwnSkins, getItem));


        }


        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_BuyLuckyBundle()
    {
        // Clears this window's close follow-up before every window is closed; the shop opened next
        // gets its own follow-up that reopens the main menu.
        OnCloseOpen = null;
        UIManager.Instance.CloseAllWindow();
        UIManager.Instance.OpenWindow<UIShop>(EUIName.Shop, (UIShop win) =>
        {
            win.Open(UIShop.GotoIAPSource.SkinBuyLuckyBundle);
            win.OnCloseOpen = () =>
            {
                UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
            };
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    public void ButtonEvent_VideoCoin()
    {
        AdsManager.ShowRewardAds(AdsManager.ERewardVideoType.ShopDiamond, null, (success) =>
        {
            if (success)
            {
                // A watched video grants 150 coins. Reselecting the current item then reruns the
                // bottom-button check, so a skin that just became affordable can be bought.
                GameData.SetCoin(150, Btn_VideoCoin.transform.position);
                if (m_SelectSkinItem != null)
                {
                    SetSkinSelect(m_SelectSkinItem);
                }
                RenveVanHelper.Track("getDiamond", new object[] { 150, 5, GameData.GetCoin() });
            }
        });
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
    #endregion
}
