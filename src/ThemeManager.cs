/*
 * Tracks theme unlock progress and the themes the player owns, saved as JSON through GameData.
 * Progress is a percentage toward the theme at CurrentProgressIndex, which is one past
 * ProgressIndex. AddProgress raises it and moves on to the next theme at 100. The default theme
 * counts as owned without being stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ThemeOwn
{
    public int ProgressIndex = 0;
    public int ProgressValue = 0;
    public List<string> Own = new List<string>();
}

public class ThemeManager : MonoBehaviour
{
    public static ThemeManager Instance { get; private set; }
    private ThemeOwn m_ThemeOwn;
    public int CurrentProgressIndex
    {
        get
        {
            return m_ThemeOwn.ProgressIndex + 1;
        }
    }
    public int CurrentProgressValue
    {
        get
        {
            return m_ThemeOwn.ProgressValue;
        }
    }
    public int ThemeConfigProgress
    {
        get
        {
            if (CurrentProgressIndex < ThemeSetting.Instance.themes.Length)
            {
                return ThemeSetting.Instance.themes[CurrentProgressIndex].AddProgress;
            }
            return 0;
        }
    }


    void Awake()
    {
        Instance = this;
        Load();
    }

    public void Load()
    {
        string str = GameData.GetThemeData();
        if (string.IsNullOrEmpty(str))
        {
            m_ThemeOwn = new ThemeOwn();
        }
        else
        {
            m_ThemeOwn = JsonUtility.FromJson<ThemeOwn>(str);
        }
    }

    public void Save()
    {
        string str = JsonUtility.ToJson(m_ThemeOwn);
        GameData.SetThemeData(str);
    }

    public int AddProgress(int value)
    {
        // Once every theme has been passed, progress is frozen and nothing is saved.
        if(CurrentProgressIndex >= ThemeSetting.Instance.themes.Length)
        {
            return m_ThemeOwn.ProgressValue;
        }

        // Progress is clamped to 0..100, and the clamped value is returned even when it rolls
        // over. For example, 70 plus 40 returns 100, stores 0 and moves on to the next theme.
        var currentValue = m_ThemeOwn.ProgressValue = Mathf.Clamp(m_ThemeOwn.ProgressValue + value, 0, 100);
        if (m_ThemeOwn.ProgressValue >= 100)
        {
            m_ThemeOwn.ProgressValue = 0;
            m_ThemeOwn.ProgressIndex++;
        }
        Save();

        
        return currentValue;
    }

    public void GetTheme(string key)
    {
        m_ThemeOwn.Own.Add(key);
        Save();
    }

    public bool CheckThemeOwn(string key)
    {
        return m_ThemeOwn.Own.Contains(key) || key == ThemeSetting.Instance.DefaultTheme.Key;
    }

    public int GetOwnThemeCount()
    {
        // Adds one for the default theme, which CheckThemeOwn treats as owned without a list
        // entry.
        return m_ThemeOwn.Own.Count + 1;
    }
}
