// Part of the Unity engine stand-in: RectTransform, anchors, offsets and the rect of a UI object.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        static readonly Vector2 s_Pivot = new Vector2(0.5f, 0.5f);   // Unity's default; the game never changes it

        internal RectTransform() { }

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            RectTransform r = other as RectTransform;
            if (r == null) return;
            m_AnchorMin = r.m_AnchorMin;
            m_AnchorMax = r.m_AnchorMax;
            m_SizeDelta = r.m_SizeDelta;
        }

        // The parent's rect; a root (or a child of a plain Transform) measures against the screen.
        Rect ParentRect
        {
            get
            {
                RectTransform p = m_Parent as RectTransform;
                if (p != null) return p.rect;
                return new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
            }
        }

        // Where anchoredPosition (0,0) lies in the parent's local space.
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(
                    pr.x + pr.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * s_Pivot.x),
                    pr.y + pr.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * s_Pivot.y));
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 r = AnchorReference;
                return new Vector2(m_LocalPosition.x - r.x, m_LocalPosition.y - r.y);
            }
            set
            {
                Vector2 r = AnchorReference;
                m_LocalPosition = new Vector3(value.x + r.x, value.y + r.y, m_LocalPosition.z);
            }
        }

        // Changing anchors keeps anchoredPosition and sizeDelta, as in Unity.
        public Vector2 anchorMin { get { return m_AnchorMin; } set { Vector2 ap = anchoredPosition; m_AnchorMin = value; anchoredPosition = ap; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Vector2 ap = anchoredPosition; m_AnchorMax = value; anchoredPosition = ap; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - s_Pivot); }
            set
            {
                Vector2 ap = anchoredPosition;
                Vector2 change = value - (ap + Vector2.Scale(m_SizeDelta, Vector2.one - s_Pivot));
                m_SizeDelta += change;
                anchoredPosition = ap + Vector2.Scale(change, s_Pivot);
            }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float h = pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-s_Pivot.x * w, -s_Pivot.y * h, w, h);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            if (axis == Axis.Horizontal) m_SizeDelta.x = size - pr.width * (m_AnchorMax.x - m_AnchorMin.x);
            else m_SizeDelta.y = size - pr.height * (m_AnchorMax.y - m_AnchorMin.y);
        }
    }
}
