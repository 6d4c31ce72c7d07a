// Part of the Unity engine stand-in: Text, a UI label.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
