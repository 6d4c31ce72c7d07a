using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Skin Config")]
public class SkinConfig : ScriptableObject
{
    /// <summary>
    /// The key is the asset's name, so renaming the asset changes which lookups find it.
    /// </summary>
    public string Key { get { return name; } }

    /// <summary>
    /// 属于哪个界面
    /// </summary>
    public ESkinType ShopType;

    /// <summary>
    /// 预制件
    /// </summary>
    public GameObject Prefab;

    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon;

    /// <summary>
    /// 价格
    /// </summary>
    public int Price;
}
