/// <summary>
/// The package the game is built as (GameSetting.AppPlatform).
/// </summary>
public enum PlatformVersion
{
    International,
    ChineseAndroid,
    ChineseAudit,
}
