/*
 * Holds one award entry: its type, a weight limited to 0–100 in the Inspector, a value, an icon
 * and a skin.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Award Config")]
public class AwardConfig : ScriptableObject
{
    public EAwarType AwardType;
    [Range(0, 100)]
    public int Weight;
    public int Value;
    public Sprite Icon;
    public SkinConfig Skin;

    /// <summary>
    /// 是否是宝箱掉落
    /// </summary>
    public bool IsChestAward;
}
