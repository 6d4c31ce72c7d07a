/*
 * Checks the consent pages shown to EU users: the choices made there are saved, passed to the ads
 * and tracking output, and can be opened again, while a non-EU user gets both consents allowed and
 * nothing applied.
 */
using Xunit;

public class ConsentTests : GameTest
{
    [Fact]
    public void ChoicesAreSavedAppliedAndReopenable()
    {
        Boot(euUser: true);
        // Turning Toggle_Ads off before accepting page 2 leads to a fourth page, whose button
        // saves ads off and analytics on, tracked as gdpr 1.
        Run("click Btn_Next_0", "click Btn_Next_1", "click Toggle_Ads", "click Btn_Accept_2");
        Assert.Contains("Btn_Next_3", Show());
        Run("click Btn_Next_3");
        Assert.False(GameData.GetGDPR_ADS());
        Assert.True(GameData.GetGDPR_Analytics());
        Assert.Contains("[track] gdpr 1\n", Printed);
        Assert.Contains("[ads] consent 0", Printed);
        Assert.NotNull(Window<UIGDPRTips>(EUIName.GDPRTips));
        Assert.NotNull(Window<UIMainMenu>(EUIName.MainMenu));
        // The tips window closes by itself within 5.1 s; the warning button then reopens the pages
        // at the last one.
        Run("wait 5.1");
        Assert.Null(Window<UIGDPRTips>(EUIName.GDPRTips));
        Run("click Btn_GDPRWarning");
        Assert.Contains("Page_3/Btn_Next_3", Show());

        // The same saved data on a new boot shows the pages again; accepting on page 0 allows ads,
        // tracked as gdpr 3, with no tips window.
        Boot(euUser: true);
        Run("click Btn_Accept_0");
        Assert.True(GameData.GetGDPR_ADS());
        Assert.Contains("[track] gdpr 3\n", Printed);
        Assert.Contains("[ads] consent 1", Printed);
        Assert.Null(Window<UIGDPRTips>(EUIName.GDPRTips));
        Run("click Btn_Setting", "click Btn_Privacy");
        Assert.Contains("toggle Page_2/Toggle_Ads on", Show());
    }

    [Fact]
    public void ConsentDefaultsToAllowedAndAppliesToEuUsersOnly()
    {
        Boot();
        Assert.True(GameData.GetGDPR_ADS() && GameData.GetGDPR_Analytics());
        GameData.SetGDPR_ADS(false);
        GameData.SetGDPR_Analytics(false);
        // For a non-EU user InitGDPRState applies nothing even with both consents off; after
        // SetGDPR_EUUser(1) the same call sends consent 0 and stops tracking.
        GameData.InitGDPRState();
        Assert.DoesNotContain("[ads] consent", Printed);
        Assert.DoesNotContain("[track] stop", Printed);
        GameData.SetGDPR_EUUser(1);
        GameData.InitGDPRState();
        Assert.Contains("[ads] consent 0", Printed);
        Assert.Contains("[track] stop", Printed);
    }
}
