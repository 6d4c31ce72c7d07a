/*
 * Holds the ordered list of level assets, loaded on first access from the Resources asset Level
 * Setting. GetLevelByIndex wraps any index at or past the end back to 0; for example, index 5 with
 * 5 levels returns levels[0].
 */
using UnityEngine;
using UI.Localization;

[CreateAssetMenu(menuName = "Game Config/Level Setting")]
public class LevelSetting : ScriptableObject
{
    private static LevelSetting _Instance;

    /// <summary>
    /// 关卡配置表
    /// </summary>
    public LevelConfig[] levels;


    public static LevelSetting Instance {
        get {

            if (_Instance == null) {

                _Instance = Resources.Load<LevelSetting>("Level Setting");
            }
            return _Instance;
        }
    }

    public LevelConfig GetLevelByIndex(int index) {

        if (index >= levels.Length) {

            index = 0;
        }
        return levels[index];
    }

    [ContextMenu("Load Config")]
    void LoadConfig() {

     
    }
}
