/*
 * Tracks which paid skins the player owns, permanently or until a timestamp, and stores them as
 * JSON through GameData. Free skins are never stored and are counted from SkinSetting each time.
 * AddSkin grants or extends a skin, selects it and saves. CheckLimitSkin runs at each level start
 * from GameManager. It drops expired timed skins and switches to the default skin if the expired
 * one was in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SkinData
{
    public ESkinLimitType LimitType;
    public string Key;
    /// <summary>
    /// For a timed skin this is the expiry as a Unix timestamp. For a permanently owned skin it is
    /// 0.
    /// </summary>
    public long Value;

    public SkinData(ESkinLimitType type, string key, long value)
    {
        LimitType = type;
        Key = key;
        Value = value;
    }
}

[System.Serializable]
public class SkinOwn : ISerializationCallbackReceiver
{
    [SerializeField] List<SkinData> ownSkins = new List<SkinData>();
    public Dictionary<string, SkinData> Dic_Skin = new Dictionary<string, SkinData>();

    public void OnBeforeSerialize()
    {
        // Same list round trip as PlayerLevelData, because JsonUtility skips dictionaries.
        ownSkins = new List<SkinData>(Dic_Skin.Values);
    }

    public void OnAfterDeserialize()
    {
        foreach (var item in ownSkins)
        {
            Dic_Skin[item.Key] = item;
        }
    }
}

public class SkinMissionData
{
    public int AdsNum;
    public int LoginTomorrow;
    public int LoginDays;
    public int BestScore;
}

public class SkinManager : MonoBehaviour
{
    public static SkinManager Instance { get; private set; }
    private SkinOwn m_SkinOwn;

    public string SkinNewUnlock = string.Empty;

    void Awake()
    {
        Instance = this;
        Load();
    }

    void Start()
    {
    }


    public void Load()
    {
        string str = GameData.GetSkinOwn();
        if (string.IsNullOrEmpty(str))
        {
            m_SkinOwn = new SkinOwn();
        }
        else
        {
            m_SkinOwn = JsonUtility.FromJson<SkinOwn>(str);
        }
    }

    public void Save()
    {
        string str = JsonUtility.ToJson(m_SkinOwn);
        GameData.SetSkinOwn(str);
    }

    public void SetToDefaultSkinUse()
    {        
        if (GameData.GetSkinUse() != SkinSetting.Instance.DefaultSkin.Key)
        {
            GameData.SetSkinUse(SkinSetting.Instance.DefaultSkin.Key);
        }
    }

    public int GetOwnSkinNum()
    {
        if (m_SkinOwn == null) return GetSkinFreeNum();
        return m_SkinOwn.Dic_Skin.Count + GetSkinFreeNum();
    }

    public bool CheckOwnSkin(SkinConfig data)
    {
        // Free skins count as owned without any entry.
        return data.ShopType == ESkinType.Free || m_SkinOwn.Dic_Skin.ContainsKey(data.Key);
    }

    public int GetSkinFreeNum()
    {
        var count = 0;
        foreach (var skin in SkinSetting.Instance.Skins)
        {
            if (skin.ShopType == ESkinType.Free) count++;
        }
        return count;
    }

    public SkinData GetSkinData(string key)
    {
        return m_SkinOwn.Dic_Skin.ContainsKey(key) ? m_SkinOwn.Dic_Skin[key] : null;
    }

    /// <summary>
    /// Add skin by type.
    /// ESkinLimitType.Time : Limit time -> addValue = second
    /// ESkinLimitType.Own : Unlocked -> addValue = 0
    /// </summary>
    public void AddSkin(ESkinLimitType type, string key, int addValue, ESkinUnlockTypeMT unlock, int useCoin = 0)
    {
        var skinConfig = SkinSetting.Instance.GetSkinData(key);
        // After this return, CheckOwnSkin is true only when an entry exists, so the lookup below
        // finds one.
        if (skinConfig.ShopType == ESkinType.Free) return;

        if (CheckOwnSkin(skinConfig)) // if already unlock.
        {
            var data = m_SkinOwn.Dic_Skin[key];
            switch (type)
            {
                case ESkinLimitType.Time:
                    // A timed skin is extended by addValue seconds. Granting time to a permanently
                    // owned skin changes nothing, though the skin is still selected below.
                    if (data.LimitType == ESkinLimitType.Time) // if current is time limited,just add the time.
                    {
                        data.Value += addValue;
                    }
                    break;
                case ESkinLimitType.Own: // if is unlocked, change to own!
                    // A permanent grant makes a timed skin permanent and clears its expiry.
                    data.LimitType = ESkinLimitType.Own;
                    data.Value = 0;
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case ESkinLimitType.Time:
                    // A new timed skin expires addValue seconds from now. With addValue 3600, the
                    // current Unix time plus 3600 is stored.
                    m_SkinOwn.Dic_Skin.Add(key, new SkinData(type, key, RenveVanHelper.ConvertToUnixTimestamp(DateTime.Now.AddSeconds(addValue))));
                    break;
                case ESkinLimitType.Own:
                    m_SkinOwn.Dic_Skin.Add(key, new SkinData(type, key, 0));
                    break;
            }
        }
        GameData.SetSkinUse(key);

        if (GameManager.Instance != null)
        {
            GameManager.Instance.UpdateBallSkin();
        }

        if (unlock != ESkinUnlockTypeMT.None)
        {
            RenveVanHelper.Track("getSkin", (int)unlock, key, GetOwnSkinNum(), GameData.GetCoin(), useCoin);
        }

        Save();
    }

    /// <summary>
    /// Check all skin limits.
    /// </summary>
    public void CheckLimitSkin()
    {
        // The keys are copied first because removing from a dictionary while enumerating it
        // throws.
        var keys = new List<string>(m_SkinOwn.Dic_Skin.Keys);
        foreach (var key in keys)
        {
            var limitType = m_SkinOwn.Dic_Skin[key].LimitType;

            switch (limitType)
            {
                case ESkinLimitType.Time: // if is time limited skin.
                    var now = RenveVanHelper.ConvertToUnixTimestamp(DateTime.Now);
                    // A skin expires once its timestamp is no later than now. Nothing is saved
                    // here, so removals persist only with the next Save.
                    if (m_SkinOwn.Dic_Skin[key].Value - now <= 0)
                    {
                        if (GameData.GetSkinUse() == m_SkinOwn.Dic_Skin[key].Key)
                        {
                            SetToDefaultSkinUse();
                        }
                        m_SkinOwn.Dic_Skin.Remove(key);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Does the player own all skins?
    /// </summary>
    public bool CheckOwnFullSkin()
    {
        var fullNum = SkinSetting.Instance.Skins.Length;
        for (int i = 0; i < SkinSetting.Instance.Skins.Length; i++)
        {
            if (SkinSetting.Instance.Skins[i].ShopType == ESkinType.Free) fullNum -= 1;
        }
        // Compares the stored entries, timed ones included, with the number of paid skins. With 10
        // skins of which 2 are free, 8 entries are needed.
        return GetOwnSkinNum() - GetSkinFreeNum() >= fullNum;
    }

    /// <summary>
    /// Check if current using skin is limited.
    /// default is false.
    /// </summary>
    public bool CheckUseSkinIsLimited()
    {

        var skin = GetSkinData(GameData.GetSkinUse());
        var skinConfig = SkinSetting.Instance.GetSkinData(GameData.GetSkinUse());


        // Free skins are never limited. A paid skin in use that has no entry counts as limited,
        // and so does a timed one.
        if (skinConfig.ShopType == ESkinType.Free) return false;

        if (skin == null) return true;

        return skin.LimitType == ESkinLimitType.Time;
    }
}
