/*
 * Holds the game's localization entries in a single asset, found through a lazily loaded static
 * instance. On enable, the serialized list is indexed by each entry's name. GetString looks up an
 * entry by key, and GetConfig finds an entry by its Chinese or English text.
 */
using System.Collections.Generic;
using UI.Localization;
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Localization Setting")]
public class LocalizationSetting : ScriptableObject
{
    private static LocalizationSetting _Instance;
    public static LocalizationSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                // Loads the asset named "Localization Setting" from a Resources folder on first
                // access. The result stays null if no such asset exists.
                _Instance = Resources.Load<LocalizationSetting>("Localization Setting");
            }
            return _Instance;
        }
    }

    private const string LOCALIZATION_LOST = "Error-Localization Lost: ";

    [SerializeField] private List<LocalizatoinConfig> m_Configs = new List<LocalizatoinConfig>();

    private Dictionary<string, LocalizatoinConfig> Dic_Config = new Dictionary<string, LocalizatoinConfig>();

    private void OnEnable()
    {
        m_Configs.ForEach(x =>
        {
            // Entries that share a name overwrite each other, so the last one in the list wins.
            Dic_Config[x.name] = x;
        });
    }

    public string GetString(string key)
    {
        if (Dic_Config.ContainsKey(key))
        {
            // The config is returned where a string is expected, so this relies on an implicit
            // conversion from the config type to string.
            return Dic_Config[key];
        }
        Debug.LogError(LOCALIZATION_LOST + ": " + key);
        // On a miss, the key itself is returned so the UI still shows something.
        return key;
    }

    public LocalizatoinConfig GetConfig(string txt)
    {
        // Linear scan in list order. The first entry whose Chinese or English text equals txt
        // wins, and null comes back when none match.
        foreach (var item in m_Configs)
        {
            if (item.Chinese == txt || item.English == txt)
            {
                return item;
            }
        }
        return null;
    }

    public void AddConfig(LocalizatoinConfig config)
    {
    }

    public void RemoveConfig(LocalizatoinConfig config)
    {
    }

    public void CheckNullValue()
    {
    }

    #region 编辑器使用

    [ContextMenu("Sort")]
    void SortByID()
    {
    }

    [ContextMenu("Load All")]
    public void LoadAll()
    {
    }
    #endregion

}
