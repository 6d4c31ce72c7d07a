using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One product of the shop, named by its StoreTemplate key; shows the coins and the store price
/// and buys it for the shop's source.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public string m_Key;
    public Text Label_Coin;
    public Text Label_Price;

    private void Start()
    {
        StoreTemplate config = StoreTemplate.Tem(m_Key);
        Label_Coin.text = config.GetCoin.ToString();
        Label_Price.text = IapManager.GetSkuInfo(config.IapId).fullPrice;
    }

    public void ButtonEvent_Buy()
    {
        ShopManager.RequestPurchase(m_Key, (int)UIShop.IAPSource, null, transform.position);
        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();
    }
}
