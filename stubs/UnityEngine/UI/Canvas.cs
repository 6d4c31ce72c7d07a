// Part of the Unity engine stand-in: Canvas, the holder of a UI tree's sorting.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] int m_SortingOrder;
        [SerializeField] bool m_OverrideSorting;
        [SerializeField] float m_ScaleFactor = 1f;

        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
        public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = value; } }
    }
}
