/*
 * Handles in-app purchases through static methods. RequestPurchase registers the purchase callback
 * and starts the store purchase. New or repeated purchases grant their contents through
 * OnShopPurchaseSuccess, which turns ads off through OnBuyAds for ad-removal items. savedIapSource
 * keeps the last request's source so that OnShopPurchaseFail can report against it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public const int RESTORE_TAG = 9001;
    public const int PURCHASED_TAG = 9002;

    static int savedIapSource = 0;

    /// <summary>
    /// Hides ads everywhere they appear: the main menu button, the ad SDK, GameManager's banner
    /// loop and the cross-promo view. Each is touched only if present.
    /// </summary>
    public static void OnBuyAds()
    {
        GameData.SetNoAds(true);
        if (UIManager.Instance != null)
        {
            var ui_mainMenu = UIManager.Instance.GetOpenWindow<UIMainMenu>(EUIName.MainMenu);
            if (ui_mainMenu != null)
            {
                ui_mainMenu.Btn_NoAds.gameObject.SetActive(false);
            }
        }
        WJUtils.RemoveAds();
        WJUtils.SetAdsRemoved(true);
        if (GameManager.Instance != null)
        {
            GameManager.Instance.HideBannerAds();
        }

        if (CrossPromoView._instance != null)
        {
            CrossPromoView._instance.Hide();
        }
    }

    public static void RequestPurchase(string configKey, int iapSource, Action onSuccess, Vector3? coinPos = null)
    {
        // Sources above 10000 keep only their remainder: 10025 becomes 25 and 20003 becomes 3.
        // Exactly 10000 is left unchanged.
        if (iapSource > 10000)
        {
            iapSource = iapSource % 10000;
        }
        savedIapSource = iapSource;

        StoreTemplate config = StoreTemplate.Tem(configKey);
        RenveVanHelper.Track("iap", 1, iapSource);

        // Assigning here replaces any earlier callback, so only the most recent request gets
        // answered.
        IapManager.purchaseFinishDelegate = (sku, result) =>
        {
            if (result == IapManager.IapResult.Success || result == IapManager.IapResult.RepeatedPurchase || result == IapManager.IapResult.IOSSandboxSuccess)
            {
                // Revenue is tracked only for new purchases, never for RepeatedPurchase, and VIP
                // skips it entirely. Only the plain Success result sends the purchase event.
                if (result == IapManager.IapResult.Success || result == IapManager.IapResult.IOSSandboxSuccess)
                {
                    var skuInfo = IapManager.GetSkuInfo(config.IapId);
                    float price = float.Parse(skuInfo.numericPrice);
                    string currency = skuInfo.currency;
                    string transactionId = skuInfo.identifier;
                    string sku_id = config.key;

                    if (configKey != "VIP")
                    {
                        // The price is converted to cents. A numericPrice of "1.99" in USD gives
                        // 199, sent as "199.USD".
                        int cent = Convert.ToInt32(Convert.ToSingle(skuInfo.numericPrice) * 100);

                        string iap = cent.ToString() + "." + currency;
                        RenveVanHelper.Track("iap", 2, iapSource);
                        RenveVanHelper.Track("pay", iapSource, config.key, iap);

                        if (result == IapManager.IapResult.Success)
                            EventTrackingHelper.TrackPuchaseEvent(price, currency, transactionId, sku_id);
                    }


                }
                else
                {
                    RenveVanHelper.Track("iap", 3, iapSource, 3);
                }

                Debug.Log("购买回调" + result);
                OnShopPurchaseSuccess(config.key, coinPos);

                if (onSuccess != null)
                {
                    onSuccess();
                }
                // Clearing the captured callback means that a repeat invocation of this delegate
                // runs onSuccess at most once. The grant above still runs again.
                onSuccess = null;

                Debug.Log(string.Format("===IAP Callback: Buy {0} Success", configKey));
            }
            else
            {
                Debug.Log("购买失败" + result);
                if (result == IapManager.IapResult.UserCancelled)
                {
                    RenveVanHelper.Track("iap", 3, iapSource, 1);
                }
                else
                {
                    RenveVanHelper.Track("iap", 3, iapSource, 2);
                }

            }
        };

        IapManager.InAppPurchase(config.IapId);
    }

    /// <summary>
    /// This will be called after a store purchase is success. sku way.
    /// </summary>
    /// <param name="key">Consume purchase item key.</param>
    public static void OnShopPurchaseSuccess(string key, Vector3? coinPos)
    {
        var config = StoreTemplate.Tem(key);
        //receive diamont
        if (config.GetCoin > 0)
        {
            GameData.SetCoin(config.GetCoin, coinPos);
            // Coin grants from Lucky Bundle are tracked with source 7, and all others with 6.
            RenveVanHelper.Track("getDiamond", config.GetCoin, key == "Lucky Bundle" ? 7 : 6, GameData.GetCoin());
        }
        switch (key)
        {
            case "NoAds":
                OnBuyAds();
                break;
            case "Lucky Bundle":
                OnBuyAds();
                SkinManager.Instance.AddSkin(ESkinLimitType.Own, "Gift_1", 0, ESkinUnlockTypeMT.NoAdsGift);
                break;
        }
    }

    public static void OnShopPurchaseFail(string result)
    {
        RenveVanHelper.Track("iap", 3, savedIapSource, result);
        Debug.Log("=== IAP Callback: Fail " + result);
    }
}
