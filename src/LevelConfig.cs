using UI.Localization;
using UnityEngine;

/// <summary>
/// 关卡设置
/// </summary>
[CreateAssetMenu(menuName = "Game Config/Level Config")]
public class LevelConfig : ScriptableObject
{
    /// <summary>
    /// 1 开始的索引
    /// </summary>
    public int Index;

    /// <summary>
    /// 关卡的预制件
    /// </summary>
    public GameObject m_LevelObj;

    /// <summary>
    /// 时间缩放
    /// </summary>
    public float TimeScale = 4;

    /// <summary>
    /// Color takes components from 0 to 1, so each byte value is divided by 255; for example, 79 /
    /// 255 ≈ 0.31.
    /// </summary>
    public Color m_ThemeColor = new Color(255.0f / 255, 79.0f / 255, 155.0f / 255);

    /// <summary>
    /// 关卡背景主题
    /// </summary>
    public Sprite m_ThemeBG;

    /// <summary>
    /// 胜利的文字
    /// </summary>
    public LocalizatoinConfig WinTitle;

    /// <summary>
    /// 最大角速度
    /// </summary>
    public float MaxAngleSpeed = 10;

    /// <summary>
    /// 此关是否是彩蛋关卡
    /// </summary>
    public bool IsBonusLevel = false;
}
