using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Theme Config")]
public class ThemeConfig : ScriptableObject
{
    /// <summary>
    /// The key is the asset's name, so renaming the asset changes which GetConfig lookups find it.
    /// </summary>
    public string Key { get { return name; } }

    /// <summary>
    /// 预制件
    /// </summary>
    public GameObject Prefab;

    /// <summary>
    /// 放置木块和球的大图
    /// </summary>
    public GameObject PrefabLarge;

    /// <summary>
    /// 背景图片
    /// </summary>
    public Sprite Background;

    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon;

    /// <summary>
    /// 预览图
    /// </summary>
    public Sprite Preview;

    /// <summary>
    /// The slider keeps AddProgress within 0 to 100 in the inspector only.
    /// </summary>
    [Range(0, 100)]
    public int AddProgress;
}
