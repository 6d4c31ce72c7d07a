// Part of the Unity engine stand-in: RawImage, a texture drawn in the UI with a UV rectangle.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }
}
