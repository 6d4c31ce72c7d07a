// Stand-in for the company SDK (WJUtils): the store (billing) requests and their native answers.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class WJUtils
{
    /// <summary>A purchase failed; the argument is the store's result code ("400").</summary>
    public static event System.Action<string> OnIapFail;

    const int PurchaseFinished = 12110;
    const int RestoreFinished = 12900;
    const int ResultSuccess = 0;
    const int ResultOther = 400;
    const string Separator = "##@##";

    /// <summary>
    /// Asks the store to buy a product. Prints "[store] purchase &lt;sku&gt; unpaid|paid". On the next
    /// frame the answer goes to Iap_Native_Callback on the "__IAP_MANAGER__" object as
    /// "12110##@##&lt;code&gt;##@##&lt;sku&gt;": code 400 (not paid), then OnIapFail("400") is raised;
    /// code 0 only while SdkStandIn.AnswerPaidForTests is set.
    /// </summary>
    public static void InAppPurchase(string sku)
    {
        bool paid = SdkStandIn.AnswerPaidForTests;
        SdkOut.Print("store", "purchase", sku, paid ? "paid" : "unpaid");
        int code = paid ? ResultSuccess : ResultOther;
        SdkRunner.OnNextFrames(() =>
        {
            SendToIapManager(PurchaseFinished + Separator + code + Separator + sku);
            if (!paid && OnIapFail != null)
            {
                OnIapFail(code.ToString());
            }
        });
    }

    /// <summary>
    /// Asks the store to restore purchases. Prints "[store] restore unpaid|paid". On the next frame
    /// answers "12900##@##&lt;code&gt;##@##" (400: nothing restored; 0 while AnswerPaidForTests is set, after
    /// replaying "12110##@##0##@##&lt;sku&gt;" for each non-consumable (productType 2) of store/productInfo.plist).
    /// </summary>
    public static void InAppRestore()
    {
        bool paid = SdkStandIn.AnswerPaidForTests;
        SdkOut.Print("store", "restore", paid ? "paid" : "unpaid");
        int code = paid ? ResultSuccess : ResultOther;
        SdkRunner.OnNextFrames(() =>
        {
            if (paid)
            {
                string plist = ReadStreamingAssetsFileAllText("store/productInfo.plist");
                foreach (object item in (List<object>)PlistCS.Plist.readPlist(Encoding.UTF8.GetBytes(plist)))
                {
                    Dictionary<string, object> product = (Dictionary<string, object>)item;
                    if ((string)product["productType"] == "2")
                    {
                        SendToIapManager(PurchaseFinished + Separator + ResultSuccess + Separator + product["productID"]);
                    }
                }
            }
            SendToIapManager(RestoreFinished + Separator + code + Separator);
        });
    }

    static void SendToIapManager(string message)
    {
        GameObject manager = GameObject.Find("__IAP_MANAGER__");
        if (manager != null)
        {
            manager.SendMessage("Iap_Native_Callback", message);
        }
    }

    static void ResetStore()
    {
        OnIapFail = null;
    }
}
