/*
 * Loads each sprite atlas from Resources at UI/Atlas/ plus the enum name, for example
 * UI/Atlas/Game. The atlas is cached on first request, so later sprite lookups reuse it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class UGUIAtlas
{
    public enum AtlasType
    {
        Game,
    }

    static Dictionary<AtlasType, SpriteAtlas> atlas = new Dictionary<AtlasType, SpriteAtlas>();

    /// <summary>
    /// 获取图集内的图片
    /// </summary>
    /// <param name="name">图片名字</param>
    /// <returns>对应的图片</returns>
    public static Sprite GetSprite(AtlasType type, string name)
    {
        if (!atlas.ContainsKey(type))
        {
            atlas[type] = Resources.Load<SpriteAtlas>("UI/Atlas/" + type.ToString());
        }
        return atlas[type].GetSprite(name);
    }
}
