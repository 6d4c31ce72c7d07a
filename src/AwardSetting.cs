/*
 * Holds award pools for the turntable, login and key rewards as arrays of AwardConfig assets, plus
 * one login replacement entry. Instance loads the asset named Award Setting from Resources on
 * first access and keeps it. FindAwardSkin scans the turntable skin pool for an entry whose skin
 * key matches.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Award Setting")]
public class AwardSetting : ScriptableObject
{
    private static AwardSetting _Instance;

    [Header("Turntable")]
    public AwardConfig[] Turntable_Coin;
    public AwardConfig[] Turntable_Skin;

    [Header("Login")]
    public AwardConfig[] LoginAward;
    public AwardConfig LoginSkinReplace;
    /// <summary>
    /// 获得钥匙奖励
    /// </summary>
    [Header("Key")]
    public AwardConfig[] Key_Coin;
    public AwardConfig[] Key_Skin;

    public static AwardSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<AwardSetting>("Award Setting");
            }
            return _Instance;
        }
    }

    /// <summary>
    /// 查找商店的皮肤 在幸运抽奖中使用
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    AwardConfig FindAwardSkin(string key)
    {
        foreach (var item in Turntable_Skin)
        {
            // Returns the first matching entry, or null when no skin in the pool has the key.
            if (item.Skin.Key == key)
                return item;
        }

        return null;
    }
}
