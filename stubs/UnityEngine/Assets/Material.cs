// Part of the Unity engine stand-in: Material, a holder of a shader, colours and floats.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        /// <summary>
        /// This stub also has a parameterless constructor, which Unity's Material does not; there a
        /// material is made from a shader or copied from another material.
        /// </summary>
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name)
        {
            Color c;
            return m_Colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
    }
}
