using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of the skin window: an item for each skin of its SkinPageConfig. The object is named
/// by its page index, which UISkin reads back when the page is centred.
/// </summary>
public class SkinPage : MonoBehaviour
{
    public SkinItem Obj_Item;
    public Transform Root_Grid;
    public SkinPageConfig m_Config;

    private List<SkinItem> List_Item = new List<SkinItem>();

    public void Init(int index, SkinPageConfig config)
    {
        name = index.ToString();
        m_Config = config;
        Obj_Item.gameObject.SetActive(false);
        for (int i = 0; i < m_Config.skins.Length; i++)
        {
            SkinItem item = Instantiate(Obj_Item, Root_Grid);
            item.gameObject.SetActive(true);
            item.Init(m_Config.skins[i]);
            List_Item.Add(item);
        }
        // A page without skins, or a gift page while purchases are disabled, offers nothing and
        // is left out.
        if (List_Item.Count == 0 || (m_Config.pageType == ESkinPageType.Gift && Common.IsIapDisabled()))
        {
            gameObject.SetActive(false);
        }
    }

    public SkinItem GetItem(string key)
    {
        return List_Item.Find(x => x.m_Config.Key == key);
    }

    public bool CheckItemInPage(SkinItem item)
    {
        return List_Item.Contains(item);
    }

    /// <summary>
    /// Items of this page whose skins the player does not own yet.
    /// </summary>
    public SkinItem[] GetNoOwnSkin()
    {
        return List_Item.FindAll(x => !SkinManager.Instance.CheckOwnSkin(x.m_Config)).ToArray();
    }
}
