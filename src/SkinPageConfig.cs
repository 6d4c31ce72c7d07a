using UnityEngine;
using UI.Localization;

[CreateAssetMenu(menuName = "Game Config/Skin Page Config")]
public class SkinPageConfig : ScriptableObject
{
    /// <summary>
    /// 类型
    /// </summary>
    public ESkinPageType pageType;

    /// <summary>
    /// 标题
    /// </summary>
    public LocalizatoinConfig title;

    /// <summary>
    /// 附加的值
    /// </summary>
    public int value;

    /// <summary>
    /// 存储当前商店的皮肤
    /// </summary>
    public SkinConfig[] skins = new SkinConfig[9];
}
