/*
 * Scrolls a RawImage's texture by shifting its uvRect by Speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScrollRawUV : MonoBehaviour
{
    public Vector2 Speed;
    RawImage m_Raw;

    Rect m_Rect;
    void Start()
    {
        m_Raw = gameObject.GetComponent<RawImage>();
    }

    void Update()
    {
        // The rect is copied out, changed and written back, because uvRect is a struct property.
        m_Rect = m_Raw.uvRect;
        m_Rect.x += Speed.x * Time.deltaTime;
        m_Rect.y += Speed.y * Time.deltaTime;
        m_Raw.uvRect = m_Rect;
    }
}
