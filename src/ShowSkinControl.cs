using UnityEngine;

/// <summary>
/// The ball preview of the skin window; it holds one copy of the previewed skin's model.
/// </summary>
public class ShowSkinControl : MonoBehaviour
{
    public Transform Root_Skin;

    private GameObject m_Skin;

    public void ShowSkin(GameObject prefab)
    {
        if (m_Skin != null)
        {
            Destroy(m_Skin);
        }
        m_Skin = Instantiate(prefab, Root_Skin);
        m_Skin.transform.localPosition = Vector3.zero;
    }
}
