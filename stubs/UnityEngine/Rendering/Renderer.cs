// Part of the Unity engine stand-in: Renderer, the holder of materials (material gives a per-renderer copy, as in Unity).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Which renderer a material copy belongs to, so that a copied renderer makes its own copy.
        static readonly ConditionalWeakTable<Material, Renderer> s_Owners = new ConditionalWeakTable<Material, Renderer>();

        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? Own(0) : null; }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        void SetFirst(Material value)
        {
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            m_Materials[0] = value;
        }

        Material Own(int index)
        {
            Material m = m_Materials[index];
            if (m == null) return null;
            Renderer owner;
            if (s_Owners.TryGetValue(m, out owner) && ReferenceEquals(owner, this)) return m;
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            s_Owners.AddOrUpdate(copy, this);
            m_Materials[index] = copy;
            return copy;
        }
    }
}
