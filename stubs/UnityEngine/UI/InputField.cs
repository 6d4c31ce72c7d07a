// Part of the Unity engine stand-in: InputField, a text entry whose end of editing raises onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] Text m_TextComponent;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

        public string text
        {
            get { return m_Text; }
            // Unlike Unity, no character limit, validation or onValueChanged event applies here.
            set
            {
                m_Text = value ?? "";
                if (m_TextComponent != null) m_TextComponent.text = m_Text;
            }
        }
    }
}
