/// <summary>
/// The windows; UIManager loads each from "UI/" + its name and names the window object so.
/// </summary>
public enum EUIName
{
    Preloading,
    MainMenu,
    GamePlay,
    GameOver,
    GDPR,
    GDPRTips,
    FloatingTips,
    MessageBox,
    NetWarning,
    Login,
    Key,
    Setting,
    Skin,
    Theme,
    Shop,
    AwardShow,
    Turntable,
}
