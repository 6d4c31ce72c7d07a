/*
 * Keeps per-level play counts and clear flags in a dictionary keyed by level key, stored as one
 * JSON string through GameData. JsonUtility doesn't serialize dictionaries. So PlayerLevelData
 * copies the dictionary into a list before saving and rebuilds it after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelData
{
    public int Key;
    public int TotalTimes;
    /// <summary>
    /// Counts the plays recorded while the level was not yet cleared, and is reported as 0 until
    /// the level is cleared. Suppose a level is played three times, cleared on the third play, then
    /// played twice more, with each play recorded before its clear. TotalTimes is then 5 and
    /// FirstClearTimes stays 3.
    /// </summary>
    public int FirstClearTimes;
    public bool IsClear;

    public LevelData(int key)
    {
        Key = key;
    }
}

[System.Serializable]
public class PlayerLevelData : ISerializationCallbackReceiver
{
    [SerializeField] List<LevelData> List_Data = new List<LevelData>();
    public Dictionary<int, LevelData> Dic_Data = new Dictionary<int, LevelData>();

    public void OnBeforeSerialize()
    {
        List_Data = new List<LevelData>(Dic_Data.Values);
    }

    public void OnAfterDeserialize()
    {
        foreach (var item in List_Data)
        {
            // Indexer assignment is used, so a repeated key keeps the later entry instead of
            // throwing.
            Dic_Data[item.Key] = item;
        }
    }
}

public class LevelDataManager : MonoBehaviour
{
    public static LevelDataManager Instance { get; private set; }

    protected PlayerLevelData m_Data;

    void Awake()
    {
        Instance = this;
        Load();
    }


    public void Load()
    {
        string str = GameData.GetLevelData();
        if (string.IsNullOrEmpty(str))
        {
            m_Data = new PlayerLevelData();
        }
        else
        {
            m_Data = JsonUtility.FromJson<PlayerLevelData>(str);
        }
    }

    public void Save()
    {
        string str = JsonUtility.ToJson(m_Data);
        GameData.SetLevelData(str);
    }

    public void AddPlayTimes(int key)
    {
        if (m_Data == null) m_Data = new PlayerLevelData();
        if(!m_Data.Dic_Data.ContainsKey(key))
        {
            m_Data.Dic_Data.Add(key, new LevelData(key));
        }
        m_Data.Dic_Data[key].TotalTimes++;
        if(!m_Data.Dic_Data[key].IsClear)
        {
            m_Data.Dic_Data[key].FirstClearTimes++;
        }
        Save();
    }

    public void SetLevelClear(int key)
    {
        // Levels with no recorded play are ignored, and nothing is saved here. The flag reaches
        // storage with the next Save, such as the next AddPlayTimes.
        if (m_Data == null || !m_Data.Dic_Data.ContainsKey(key)) return;
        m_Data.Dic_Data[key].IsClear = true;
    }

    public int GetTotalTimes(int key)
    {
        if (m_Data == null) return 0;
        if (m_Data.Dic_Data.ContainsKey(key))
        {
            return m_Data.Dic_Data[key].TotalTimes;
        }
        return 0;
    }
    
    public int GetFirstClearTimes(int key)
    {
        if (m_Data == null) return 0;
        if (m_Data.Dic_Data.ContainsKey(key))
        {
            return (m_Data.Dic_Data[key].IsClear) ? m_Data.Dic_Data[key].FirstClearTimes : 0;
        }
        return 0;
    }
}
