/*
 * Boots in Chinese and then in English and checks that labels, the logo sprite and looked-up
 * strings follow the language, while an unknown key such as 9999 comes back as itself.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : GameTest
{
    [Fact]
    public void TextsFollowTheLanguageAndAMissingKeyShowsTheKey()
    {
        Boot(language: SystemLanguage.Chinese);
        Assert.Contains("Label_TapToPlay \"点击开始\"", Show());
        Assert.Equal("Art/UI/Logo_CN", Window<UIMainMenu>(EUIName.MainMenu).Im_Logo.sprite.name);
        Assert.Equal("第{0}天", LocalizationSetting.Instance.GetString("2028"));
        Assert.Equal("9999", LocalizationSetting.Instance.GetString("9999"));
        Boot();
        Assert.Contains("Label_TapToPlay \"Tap to play\"", Show());
        Assert.Equal("Day {0}", LocalizationSetting.Instance.GetString("2028"));
    }
}
