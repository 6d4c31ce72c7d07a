// Part of the Unity engine stand-in: Shader, a named placeholder (Shader.Find always finds one).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Found.TryGetValue(name, out s) || s == null)
            {
                s = new Shader { name = name };
                s_Found[name] = s;
            }
            return s;
        }
    }
}
