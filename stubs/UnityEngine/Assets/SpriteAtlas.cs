// Part of the Unity engine stand-in: SpriteAtlas, whose GetSprite gives a placeholder sprite of that name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            Sprite s;
            if (!m_Sprites.TryGetValue(name, out s))
            {
                s = new Sprite { name = name };
                m_Sprites[name] = s;
            }
            return s;
        }
    }
}
