/*
 * Holds the default skin and the skin pages, loaded on first access from the Resources asset Skin
 * Setting. Skins flattens every page's skin array, in page order, into one cached array.
 * GetSkinData and GetSkinIndex search that array by key, which is the skin asset's name.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Game Config/Skin Setting")]
public class SkinSetting : ScriptableObject
{
    private static SkinSetting _Instance;

    public SkinConfig DefaultSkin;

    [Space]
    /// <summary>
    /// 皮肤界面配置表
    /// </summary>
    public SkinPageConfig[] pages;

    /// <summary>
    /// Built on the first read of Skins and not serialized, so later changes to pages do not show
    /// until the asset is loaded again.
    /// </summary>
    SkinConfig[] allSkins;

    public static SkinSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<SkinSetting>("Skin Setting");
            }
            return _Instance;
        }
    }

    /// <summary>
    /// 获取所有的皮肤
    /// </summary>
    public SkinConfig[] Skins
    {
        get
        {
            if (allSkins == null)
            {
                List<SkinConfig> list = new List<SkinConfig>();
                for (int i = 0; i < pages.Length; i++)
                {
                    for (int j = 0; j < pages[i].skins.Length; j++)
                    {
                        list.Add(pages[i].skins[j]);
                    }
                }
                allSkins = list.ToArray();
            }
            
            return allSkins;
        }
    }

    /// <summary>
    /// 根据键获取皮肤信息
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public SkinConfig GetSkinData(string key)
    {
        foreach (var item in Skins)
        {
            if (item.Key == key)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// The index counts across pages: with nine skins per page, the third skin on the second page
    /// is 11. An unknown key also returns 0, the same index as the first skin.
    /// </summary>
    public int GetSkinIndex(string key)
    {
        for (int i = 0; i < Skins.Length; i++)
        {
            if (Skins[i].Key == key)
                return i;
        }

        return 0;
    }
}
