/*
 * Lists one selectable item per configured theme and keeps track of the one in use. Start builds
 * the items and takes the one reporting IsUse as current. SelectThemeItem, reached through the
 * static Instance that Start sets, moves the in-use mark, updates the preview icon, saves the
 * theme key and applies the theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITheme : UIWindowBase
{
    #region Static
    public static UITheme Instance { get; private set; }
    #endregion

    #region UI Property
    public ThemeItem Obj_Item;
    public Transform Root_Grid;
    public Image Im_BG;
    public Image Im_CurrentTheme;
    #endregion

    #region Property
    ThemeItem m_CurrentItem;


    #endregion
    private void Start()
    {
        Instance = this;
        Im_BG.sprite = GameManager.Instance.m_CurrentLevel.m_ThemeBG;
        for (int i = 0; i < ThemeSetting.Instance.themes.Length; i++)
        {
            ThemeItem item = GameObject.Instantiate<ThemeItem>(Obj_Item, Root_Grid);
            item.Init(i, ThemeSetting.Instance.themes[i]);
            // If more than one item reports IsUse after Init, the last one wins as current.
            if (item.IsUse)
            {
                m_CurrentItem = item;
                Im_CurrentTheme.sprite = item.Im_Icon.sprite;
            }
        }
    }
    public override void Close()
    {
        base.Close();

    }
    /// <summary>
    /// The previous item is cleared before the new one is marked, so only one item shows as in use;
    /// the key is saved before UpdateTheme is called.
    /// </summary>
    public void SelectThemeItem(ThemeItem item)
    {
        if (m_CurrentItem != null)
        {
            m_CurrentItem.IsUse = false;
        }
        item.IsUse = true;
        m_CurrentItem = item;
        Im_CurrentTheme.sprite = item.Im_Icon.sprite;
        GameData.SetThemeUse(m_CurrentItem.m_Config.Key);
        GameManager.Instance.UpdateTheme();
    }
    public void ButtonEvent_Close()
    {
        Close();

        Common.PlaySoundEffect("Common:button");
        TUtility.Vibrate();

    }
}
