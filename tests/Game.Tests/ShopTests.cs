/*
 * Exercises purchases three ways: clicking shop items while SdkStandIn answers unpaid and then
 * paid, feeding IapManager store data and receipt results directly, and calling ShopManager grant
 * and request paths with hand-fed callbacks. IapManager's curSkuId, restoreAction and finish
 * delegates are static, so each step sets what the next call reads.
 */
using System.Collections.Generic;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void PurchasesFailUnpaidAndGrantWhenPaid()
    {
        Boot();
        Run("click Btn_Add", "wait 1", "click ShopItem_1100", "wait 0.2");
        Assert.Contains("[store] purchase st20191016rddiamond1100 unpaid", Printed);
        Assert.Contains("[track] iap 3 2 2", Printed);
        Assert.Equal(0, GameData.GetCoin());
        SdkStandIn.AnswerPaidForTests = true;
        Run("click ShopItem_1100", "wait 0.2", "click Btn_Gift", "wait 1");
        // After the paid answers, the shop item and the gift bundle together leave 7100 coins,
        // plus no-ads and Gift_1 owned.
        Assert.Equal(7100, GameData.GetCoin());
        Assert.True(GameData.GetNoAds());
        Assert.True(SkinManager.Instance.CheckOwnSkin(SkinSetting.Instance.GetSkinData("Gift_1")));
        Assert.NotNull(Window<UIAwardShow>(EUIName.AwardShow));
        Assert.Contains("[track] pay 2 \"Lucky Bundle\" 499.USD", Printed);
    }

    [Fact]
    public void IapReadsTheStoreListAndRoutesReceiptResults()
    {
        Boot();
        IapManager.SkuInfo noAds = IapManager.GetSkuInfo("st20190929rdnoads");
        Assert.Equal(IapManager.SkuType.NonConsumable, noAds.skuType);
        Assert.Equal("USD", noAds.currency);
        Assert.Equal("2.99", noAds.numericPrice);
        Assert.Equal(IapManager.SkuType.Consumable, IapManager.GetSkuInfo("st20191016rddiamond1100").skuType);
        Assert.Null(IapManager.GetSkuInfo("none"));
        var got = new List<IapManager.IapResult>();
        IapManager.curSkuId = "st20191016rddiamond1100";
        // An empty message with success true maps to Success. The three error strings map in order
        // to RepeatedPurchase, IOSSandboxSuccess and InvalidReceipt.
        foreach (string msg in new[] { "", "Error code = in_app_arr_empty", "Error code = 21007", "Error code = 21002" })
        {
            // The delegate is set again before every call, so no result depends on it surviving
            // the previous callback.
            IapManager.purchaseFinishDelegate = (sku, r) => got.Add(r);
            IapManager.OnReceiptValidataionResult(msg == "", msg);
        }
        Assert.Equal(new[] { IapManager.IapResult.Success, IapManager.IapResult.RepeatedPurchase, IapManager.IapResult.IOSSandboxSuccess, IapManager.IapResult.InvalidReceipt }, got);
        Assert.False(IapManager.IsSkuPuchased("st20191016rddiamond1100"));
        IapManager.curSkuId = "st20190929rdnoads";
        IapManager.restoreAction = true;
        IapManager.restoreFinishDelegate = (sku, r) => got.Add(r);
        // With restoreAction on, the repeated result goes to restoreFinishDelegate, becomes
        // got[4], and marks the non-consumable as purchased.
        IapManager.OnReceiptValidataionResult(false, "Error code = in_app_arr_empty");
        IapManager.restoreAction = false;
        Assert.Equal(IapManager.IapResult.RepeatedPurchase, got[4]);
        Assert.True(IapManager.IsSkuPuchased("st20190929rdnoads"));
    }

    [Fact]
    public void ShopGrantsByProductAndTracksRepeatsAndCancels()
    {
        Boot();
        ShopManager.OnShopPurchaseSuccess("NoAds", null);
        Assert.True(GameData.GetNoAds());
        Assert.Equal(0, GameData.GetCoin());
        Assert.False(Window<UIMainMenu>(EUIName.MainMenu).Btn_NoAds.gameObject.activeSelf);
        ShopManager.RequestPurchase("6000 Diamonds", 10005, null);
        // Calling the finish delegate by hand with RepeatedPurchase still grants the 6000 coins.
        // It is tracked as an iap event but with no pay event.
        IapManager.purchaseFinishDelegate("st20191016rddiamond6000", IapManager.IapResult.RepeatedPurchase);
        Assert.Equal(6000, GameData.GetCoin());
        Assert.Contains("[track] iap 3 5 3", Printed);
        Assert.DoesNotContain("[track] pay", Printed);
        ShopManager.RequestPurchase("Lucky Bundle", 4, null);
        // This native callback must grant nothing: coins stay at 6000 and Gift_1 stays unowned.
        IapManager.instance.Iap_Native_Callback("12110##@##100##@##st20191016rdbundle");
        Assert.Contains("[track] iap 3 4 1", Printed);
        Assert.Equal(6000, GameData.GetCoin());
        Assert.False(SkinManager.Instance.CheckOwnSkin(SkinSetting.Instance.GetSkinData("Gift_1")));
    }
}
