/*
 * Manages in-app purchases by keeping a table of product info and relaying results between the
 * WJUtils store calls and game code. Init creates a persistent manager object, hooks receipt
 * validation and loads the product list bundled in streaming assets. A later SyncFinished message
 * merges prices from a file in the caches folder. Purchases and restores set restoreAction,
 * messages and validation callbacks set curSkuId, and OnPurchaseResult calls the registered
 * delegate and records owned non-consumables in PlayerPrefs. All state is static, so only one
 * transaction is tracked at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class IapManager : MonoBehaviour
{
    /// <summary>
    /// Compared against the first field of each message string, so these numbers must match what
    /// the sender writes.
    /// </summary>
    public enum IapCallbackAction
    {
        SyncFinished = 12100,
        PurchaseFinished = 12110,
        RestoreFinished = 12900,
    }

    /// <summary>
    /// Iap_Native_Callback parses only Success, UserCancelled and Other from messages.
    /// RepeatedPurchase, IOSSandboxSuccess and InvalidReceipt come from OnReceiptValidataionResult.
    /// </summary>
    public enum IapResult
    {
        Success = 0,
        RepeatedPurchase = 1,
        IOSSandboxSuccess = 2,
        UserCancelled = 100,
        InvalidReceipt = 200,
        InvalidSku = 300,
        Other = 400,
    }

    public enum SkuType
    {
        Consumable = 100,
        NonConsumable = 200,
        Subscription = 300,
    }

    /// <summary>
    /// Called with the SKU held in curSkuId and the result.
    /// </summary>
    public delegate void PurchaseFinishDelegate(string sku, IapResult result);

    public class SkuInfo
    {
        public string identifier;
        /// <summary>
        /// A remote sync sets this to false for every entry, then back to true only for SKUs the
        /// remote file lists.
        /// </summary>
        public bool valid;
        public SkuType skuType;
        public string numericPrice;
        public string currency;
        public string fullPrice;
        public string name;
        public string description;
    }

    /// <summary>
    /// OnPurchaseResult clears this after its first call, so a caller must set it again before each
    /// purchase. restoreFinishDelegate stays set.
    /// </summary>
    public static PurchaseFinishDelegate purchaseFinishDelegate = null;
    public static PurchaseFinishDelegate restoreFinishDelegate = null;
    public static IapManager instance = null;
    /// <summary>
    /// Keyed by product ID; filled from the local file, then updated and extended from the remote
    /// file.
    /// </summary>
    public static Dictionary<string, SkuInfo> skuInfoDict = new Dictionary<string, SkuInfo>();
    /// <summary>
    /// Set from the third message field and read when a result is reported, so a new message
    /// replaces the SKU of any result still pending.
    /// </summary>
    public static string curSkuId = null;
    public static string curTransactionId = null;
    /// <summary>
    /// Chooses which delegate OnPurchaseResult calls; InAppPurchase and InAppRestore set it before
    /// calling into WJUtils.
    /// </summary>
    public static bool restoreAction = false;

    private static readonly string localIapFile = "store/productInfo.plist";
    private static string remoteIapFile = string.Empty;
    private static readonly string iapKeyPrefix = "iap_";
    private static readonly string emptyReceiptErrorMsg = "Error code = in_app_arr_empty";
    private static readonly string iosSandboxReceiptErrorMsg = "Error code = 21007";
    /// <summary>
    /// A message joins action, code and SKU with this separator; for example
    /// "12110##@##100##@##sku" reports UserCancelled for sku.
    /// </summary>
    private static string[] IAP_ACTION_MESSAGE_SEPARATOR = new string[] { "##@##" };

    public void Awake()
    {
        // AddComponent in Init runs Awake at once, so the remote path is set as soon as the
        // instance exists; before that it is empty.
        remoteIapFile = WJUtils.GetCachesFolderPath(string.Empty) + "store/productInfo.plist";
    }

    public static void Init()
    {
        if (instance == null)
        {
            instance = new GameObject("__IAP_MANAGER__").AddComponent<IapManager>();
            // Keeps the manager alive across scene loads.
            DontDestroyOnLoad(instance.gameObject);
        }
        Debug.Log("IapManager Init - Instance Creation Finished.");
        Debug.Log("IapManager Init - AppsFlyerTracker Callbacsk Finished.");
        // These lines run on every Init call, even when the instance already exists: the handler
        // is reassigned and the local table is rebuilt.
        AppsFlyerTrackerCallbacks.receiptValidateDelegate = OnReceiptValidataionResult;
        SyncIapInfo();
        Debug.Log("IapManager Init - All Finished.");
    }

    public void Iap_Native_Callback(string param)
    {
        string[] parts = param.Split(IAP_ACTION_MESSAGE_SEPARATOR, StringSplitOptions.None);
        // Messages with fewer than two fields are ignored.
        if (parts.Length < 2)
        {
            return;
        }

        Debug.Log("IAP_NATIVE_CALLBACK : PARAM : " + param);
        int action = int.Parse(parts[0]);
        if (action == (int)IapCallbackAction.SyncFinished)
        {
            ReadRemoteIapInfo();
        }
        else if (action == (int)IapCallbackAction.PurchaseFinished)
        {
            // Only Success, UserCancelled and Other are reported; any other code stores curSkuId
            // and reports nothing.
            int code = int.Parse(parts[1]);
            curSkuId = parts[2];
            if (code == (int)IapResult.Success)
            {
                OnPurchaseResult(IapResult.Success);
            }
            else if (code == (int)IapResult.UserCancelled || code == (int)IapResult.Other)
            {
                OnPurchaseResult(code == (int)IapResult.UserCancelled ? IapResult.UserCancelled : IapResult.Other);
            }
        }
        else if (action == (int)IapCallbackAction.RestoreFinished)
        {
            int.Parse(parts[1]);
            curSkuId = parts[2];
        }
    }

    public static void SyncIapInfo()
    {
        ReadLocalIapInfo();
    }

    private static void ReadLocalIapInfo()
    {
        // Clearing first lets a sync run again without duplicate keys, but a product ID repeated
        // inside the file still makes Add throw.
        skuInfoDict.Clear();
        string text = WJUtils.ReadStreamingAssetsFileAllText(localIapFile);
        // The text is turned back into UTF-8 bytes for the plist reader; the root must be an array
        // of dictionaries, or the casts throw.
        List<object> products = (List<object>)PlistCS.Plist.readPlist(Encoding.UTF8.GetBytes(text));
        foreach (object item in products)
        {
            Dictionary<string, object> product = (Dictionary<string, object>)item;
            SkuInfo info = new SkuInfo();
            info.identifier = (string)product["productID"];
            info.valid = true;
            info.name = string.Empty;
            info.description = string.Empty;

            string productType = (string)product["productType"];
            // A productType of "1" maps to Consumable, "3" to Subscription, and any other value to
            // NonConsumable.
            if (productType == "1")
            {
                info.skuType = SkuType.Consumable;
            }
            else if (productType == "3")
            {
                info.skuType = SkuType.Subscription;
            }
            else
            {
                info.skuType = SkuType.NonConsumable;
            }

            info.fullPrice = (string)product["productPrice"];
            // The currency is CNY when the price starts with the fullwidth yuan sign, and USD
            // otherwise.
            if (info.fullPrice.StartsWith("￥"))
            {
                info.currency = "CNY";
            }
            else
            {
                info.currency = "USD";
            }

            // Skips the characters before the first digit: "$0.99" gives start 1 and numericPrice
            // "0.99", "￥6" gives "6", and a price with no digit gives an empty string.
            int start = 0;
            foreach (char ch in info.fullPrice)
            {
                if (ch >= '0' && ch <= '9')
                {
                    break;
                }
                start++;
            }
            info.numericPrice = info.fullPrice.Substring(start);

            skuInfoDict.Add(info.identifier, info);
        }
    }

    private static void ReadRemoteIapInfo()
    {
        // When the file is missing, the local table is left as it is, valid flags included.
        if (!File.Exists(remoteIapFile))
        {
            Debug.LogError("Native Side Failed to Sync Iap Info from Server.");
            return;
        }

        // Marks every SKU invalid first, so only products listed in this file end up valid.
        foreach (KeyValuePair<string, SkuInfo> pair in skuInfoDict)
        {
            pair.Value.valid = false;
        }

        List<object> products = (List<object>)PlistCS.Plist.readPlist(remoteIapFile);
        foreach (object item in products)
        {
            Dictionary<string, object> product = (Dictionary<string, object>)item;
            string sku = (string)product["productID"];
            if (skuInfoDict.ContainsKey(sku))
            {
                SkuInfo info = skuInfoDict[sku];
                info.valid = true;
                // ToString turns the price value into text, whatever type the plist reader
                // produced.
                info.numericPrice = product["productPriceNumber"].ToString();
                info.currency = (string)product["productCurrencyCode"];
                info.fullPrice = (string)product["productPrice"];
                // Name and description are optional; when they are absent, the empty strings from
                // the local load stay.
                if (product.ContainsKey("productName"))
                {
                    info.name = (string)product["productName"];
                }
                if (product.ContainsKey("productDescription"))
                {
                    info.description = (string)product["productDescription"];
                }
            }
            else
            {
                Debug.LogError("SKU Found in Server but not in Local productInfo.plist");
                // A product missing from the local table is still added. Its skuType keeps the
                // enum default 0, which matches no named SkuType, so OnPurchaseResult never
                // records it as non-consumable.
                SkuInfo info = new SkuInfo();
                info.identifier = sku;
                info.valid = true;
                info.numericPrice = product["productPriceNumber"].ToString();
                info.currency = (string)product["productCurrencyCode"];
                info.fullPrice = (string)product["productPrice"];
                if (product.ContainsKey("productName"))
                {
                    info.name = (string)product["productName"];
                }
                if (product.ContainsKey("productDescription"))
                {
                    info.description = (string)product["productDescription"];
                }
                skuInfoDict.Add(sku, info);
            }
        }
    }

    /// <summary>
    /// Logs an error and returns null when the SKU is not in the table.
    /// </summary>
    public static SkuInfo GetSkuInfo(string sku)
    {
        if (skuInfoDict.ContainsKey(sku))
        {
            return skuInfoDict[sku];
        }

        Debug.LogError("Sku " + sku + "is Not Found! Please Check Your productInfo.plist file!");
        return null;
    }

    /// <summary>
    /// Only starts the purchase; the result arrives later through Iap_Native_Callback or
    /// OnReceiptValidataionResult.
    /// </summary>
    public static void InAppPurchase(string sku)
    {
        restoreAction = false;
        WJUtils.InAppPurchase(sku);
    }

    public static void InAppRestore()
    {
        restoreAction = true;
        WJUtils.InAppRestore();
    }

    /// <summary>
    /// Failure messages are matched by exact string equality, and any other text counts as
    /// InvalidReceipt. FinishTransaction runs after every branch.
    /// </summary>
    public static void OnReceiptValidataionResult(bool result, string param)
    {
        Debug.Log("Receipt Validation Callback. Current SKU : " + curSkuId + ", Result : " + result + ", Msg : " + param);
        if (result)
        {
            OnPurchaseResult(IapResult.Success);
            Debug.Log("Receipt Validation Success : " + param);
        }
        else if (param.Equals(emptyReceiptErrorMsg))
        {
            Debug.Log("Receipt Validation Failed : Empty Receipt - RepeatedPurchase.");
            OnPurchaseResult(IapResult.RepeatedPurchase);
        }
        else if (param.Equals(iosSandboxReceiptErrorMsg))
        {
            Debug.Log("Receipt Validation Faile : iOS Sandbox Purchase.");
            OnPurchaseResult(IapResult.IOSSandboxSuccess);
        }
        else
        {
            Debug.Log("Receipt Validation Failed. Invalid Receipt.");
            OnPurchaseResult(IapResult.InvalidReceipt);
        }
        FinishTransaction();
    }

    private static void OnPurchaseResult(IapResult result)
    {
        // The purchase delegate fires once and is then cleared. If both the native message and
        // receipt validation report a result, only the first reaches it; the restore delegate
        // fires for every result.
        if (!restoreAction && purchaseFinishDelegate != null)
        {
            purchaseFinishDelegate(curSkuId, result);
            purchaseFinishDelegate = null;
        }
        else if (restoreAction && restoreFinishDelegate != null)
        {
            restoreFinishDelegate(curSkuId, result);
        }

        // Ownership is saved only for Success or RepeatedPurchase on NonConsumable SKUs, under
        // "iap_" plus the SKU. IOSSandboxSuccess and consumables leave PlayerPrefs unchanged.
        if (result == IapResult.Success || result == IapResult.RepeatedPurchase)
        {
            // curSkuId must be a key in skuInfoDict here, or the indexer throws.
            if (skuInfoDict[curSkuId].skuType == SkuType.NonConsumable)
            {
                Debug.Log("Record Non-Consumable Purchase Status.");
                string key = iapKeyPrefix + curSkuId;
                PlayerPrefs.SetInt(key, 1);
            }
        }
    }

    public static void FinishTransaction()
    {
    }

    /// <summary>
    /// Reads the flag that OnPurchaseResult writes; an unknown SKU defaults to 0 and reports false.
    /// </summary>
    public static bool IsSkuPuchased(string sku)
    {
        string key = iapKeyPrefix + sku;
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
}
