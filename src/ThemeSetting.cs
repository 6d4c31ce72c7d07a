/*
 * Holds the default theme and the theme list, loaded on first access from the Resources asset
 * Theme Setting. GetConfig returns the first theme whose asset name equals the key, or null when
 * none does.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Theme Setting")]
public class ThemeSetting : ScriptableObject
{
    private static ThemeSetting _Instance;

    public ThemeConfig DefaultTheme;

    public ThemeConfig[] themes;

    public static ThemeSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<ThemeSetting>("Theme Setting");
            }
            return _Instance;
        }
    }

    public ThemeConfig GetConfig(string key)
    {
        for (int i = 0; i < themes.Length; i++)
        {
            if (themes[i].Key == key)
                return themes[i];
        }

        return null;
    }

}
