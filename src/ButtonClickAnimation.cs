/*
 * Plays a named animation clip when the object is clicked, unless its Button is present and not
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ButtonClickAnimation : MonoBehaviour, IPointerClickHandler
{
    Button m_Button;
    Animation m_Animation;
    public string ClipName = "UIBtn_Click_ScaleBounce";

    void Start()
    {
        m_Button = GetComponent<Button>();
    }
    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_Button != null && !m_Button.interactable)
        {
            return;
        }
        // The Animation is looked up on the first click and cached; it is not fetched in Start.
        if (m_Animation == null)
        {
            m_Animation = gameObject.GetComponent<Animation>();
        }
        m_Animation.Play(ClipName);
    }
    #endregion

    void Reset()
    {

    }
}
