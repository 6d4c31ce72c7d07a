/*
 * Advances an angle each frame at Speed degrees per second and writes it, in radians, to the
 * material's _Angle property.
 */
using UnityEngine;

public class RotateUV : MonoBehaviour
{

    public float Speed = 10;
    public MeshRenderer m_Renderer;
    private float m_Angle;
    void Start()
    {
        if (m_Renderer == null)
        {
            m_Renderer = gameObject.GetComponent<MeshRenderer>();
        }
    }

    void Update()
    {
        m_Angle += Time.deltaTime * Speed;

        // The angle wraps to 0 instead of subtracting 360, so any overshoot past 360 is dropped.
        if (m_Angle >= 360)
        {
            m_Angle = 0;
        }

        m_Renderer.material.SetFloat("_Angle", m_Angle * Mathf.Deg2Rad);
    }
}
