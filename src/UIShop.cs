/*
 * Shows the shop window with the player info bar and a one-off gift bundle offer. Start hides the
 * gift once its reward skin is owned and fills the price labels from the store's SKU info. Open,
 * called by whoever opens the window, stores the entry point in a static field, and
 * ButtonEvent_Gift passes that value to the purchase request.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShop : UIWindowBase
{
    public enum GotoIAPSource
    {
        None = -1,
        MainPageNoAds,
        OverNoAds,
        MainPageTopRightDiamond,
        SkinTopRightDiamond,
        SkinBuyLuckyBundle,
    }

    #region Static

    /// <summary>
    /// Static, so the last value set by Open stays in place across shop instances until Open is
    /// called again; with None at -1, a purchase made without calling Open reports -1.
    /// </summary>
    static GotoIAPSource _IAPSource = GotoIAPSource.None;
    public static GotoIAPSource IAPSource
    {
        get { return _IAPSource; }
    }

    #endregion
    #region UI Property

    public Image Im_BG;

    public Transform Root_PlayerInfo;

    public ShopItem[] m_Items;
    public GameObject Root_Gift;
    public Text Label_GiftPriceNow;
    public Text Label_GiftPriceDefault;
    #endregion
    private void Start()
    {
        Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
        PlayerInfoItem item = UIManager.CreatPlayerInfoItem(Root_PlayerInfo);
        item.Init(GotoIAPSource.None);
        Root_Gift.SetActive(!SkinManager.Instance.CheckOwnSkin(SkinSetting.Instance.GetSkinData("Gift_1")));
        IapManager.SkuInfo skuData = IapManager.GetSkuInfo("st20191016rdbundle");
        // The reference price label is chosen by currency symbol: a price string containing either
        // yen sign gets the yuan figure, and any other currency gets the dollar figure.
        Label_GiftPriceNow.text = skuData.fullPrice;
        if (skuData.fullPrice.Contains("￥") || skuData.fullPrice.Contains("¥"))
            Label_GiftPriceDefault.text = "¥68";
        else
            Label_GiftPriceDefault.text = "USD 9.99";
    }
    public void Open(GotoIAPSource iapSource)
    {
        _IAPSource = iapSource;
    }
    public override void Close()
    {
        base.Close();
    }

    #region Button Event

    public void ButtonEvent_Close()
    {
        Close();
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
    public void ButtonEvent_Gift()
    {
        ShopManager.RequestPurchase("Lucky Bundle", (int)IAPSource, () =>
        {
            // Runs only after a successful purchase; the gift root is hidden inside the
            // window-open callback, so the offer disappears once the award window exists.
            UIManager.Instance.OpenWindow<UIAwardShow>(EUIName.AwardShow, (UIAwardShow win) => {
                Root_Gift.SetActive(false);
                win.Open() ;
            });
        }, transform.position);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }

    #endregion
}
