// Part of the Unity engine stand-in: Renderer, the holder of materials (material gives a per-renderer copy, as in Unity).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Which renderer a material copy belongs to, so that a copied renderer makes its own copy.
        static readonly ConditionalWeakTable<Material, Renderer> s_Owners = new ConditionalWeakTable<Material, Renderer>();

        // The one material (nothing here gives a renderer more than one).
        [SerializeField] Material m_Material;

        public Material material
        {
            get
            {
                Renderer owner;
                if (m_Material == null || (s_Owners.TryGetValue(m_Material, out owner) && ReferenceEquals(owner, this))) return m_Material;
                m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                s_Owners.AddOrUpdate(m_Material, this);
                return m_Material;
            }
            set { m_Material = value; }
        }

        public Material[] materials { get { return m_Material == null ? new Material[0] : new[] { material }; } }
    }
}
