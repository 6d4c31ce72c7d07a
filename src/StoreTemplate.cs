/*
 * Holds a fixed catalog of six store products, keyed by names such as NoAds or 1100 Diamonds. Each
 * product has an in-app purchase id, a display price and a coin amount. Dic builds the shared
 * static dictionary on its first call and returns it. Lis returns the entries whose key starts
 * with the colon-joined arguments, and Tem returns the exact match or null.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class StoreTemplate
{
    #region Public Fields

    public string key;
    public string Icon;
    public string IapId;
    /// <summary>
    /// Fixed display text that includes the currency sign, not a number.
    /// </summary>
    public string productPrice;

    /// <summary>
    /// Coins granted by the product; 0 for NoAds.
    /// </summary>
    public int GetCoin;

    #endregion Public Fields

    #region Protected Fields

    /// <summary>
    /// Shared by all callers and filled once by Dic.
    /// </summary>
    protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();
    protected static bool msIsInit = false;

    #endregion Protected Fields

    #region Public Methods

    /// <summary>
    /// No key here contains a colon, so Lis("NoAds") matches only "NoAds" (compared as "NoAds:"),
    /// while Lis() with no arguments returns all six entries.
    /// </summary>
    public static List<StoreTemplate> Lis(params object[] keys)
    {
        Dic();

        string key = string.Empty;

        foreach (var item in keys)
        {
            key += item.ToString() + ":";
        }

        List<StoreTemplate> res = new List<StoreTemplate>();

        foreach (var item in msData)
        {
            if ((item.Key.ToString() + ":").StartsWith(key))
            {
                res.Add(item.Value);
            }
        }

        return res;
    }

    public static Dictionary<string, StoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            msIsInit = true;
            StoreTemplate tmp;

            tmp = new StoreTemplate();
            tmp.key = "NoAds";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20190929rdnoads";
            tmp.productPrice = "$2.99";

            tmp.GetCoin = 0;

            msData.Add(tmp.key, tmp);

            tmp = new StoreTemplate();
            // This key has a space and no colon. Tem("1100 Diamonds") finds it, but Tem("1100",
            // "Diamonds") builds "1100:Diamonds" and returns null.
            tmp.key = "1100 Diamonds";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20191016rddiamond1100";
            tmp.productPrice = "$0.99";

            tmp.GetCoin = 1100;

            msData.Add(tmp.key, tmp);

            tmp = new StoreTemplate();
            tmp.key = "6000 Diamonds";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20191016rddiamond6000";
            tmp.productPrice = "$4.99";

            tmp.GetCoin = 6000;

            msData.Add(tmp.key, tmp);

            tmp = new StoreTemplate();
            tmp.key = "14000 Diamonds";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20191016rddiamond14000";
            tmp.productPrice = "$9.99";

            tmp.GetCoin = 14000;

            msData.Add(tmp.key, tmp);

            tmp = new StoreTemplate();
            tmp.key = "32000 Diamonds";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20191016rddiamond32000";
            tmp.productPrice = "$19.99";

            tmp.GetCoin = 32000;

            msData.Add(tmp.key, tmp);

            tmp = new StoreTemplate();
            tmp.key = "Lucky Bundle";
            tmp.Icon = string.Empty;
            tmp.IapId = "st20191016rdbundle";
            tmp.productPrice = "$4.99";

            // Same price and coin amount as the 6000 Diamonds entry, but with a different IapId.
            tmp.GetCoin = 6000;

            msData.Add(tmp.key, tmp);

        }
        return msData;
    }

    /// <summary>
    /// Needs at least one argument, since keys[0] is read; returns null when no key matches.
    /// </summary>
    public static StoreTemplate Tem(params object[] keys)
    {
        Dic();

        StringBuilder key = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                key.Append(":").Append(keys[i].ToString());
            }
        }
        StoreTemplate tmp;
        if (msData.TryGetValue(key.ToString(), out tmp))
        {
            return tmp;
        }
        else
        {
            return null;
        }
    }

    #endregion Public Methods
}
