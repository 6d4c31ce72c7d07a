/*
 * Orbits Target about the z-axis by AngleSpeed degrees each frame, optionally keeping the object
 * upright.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateAround : MonoBehaviour
{
    public Transform Target;
    public bool KeepUp;
    public float AngleSpeed = 10f;
    void Update()
    {
        transform.RotateAround(Target.transform.position, Vector3.forward, AngleSpeed);
        if (KeepUp)
        {
            transform.up = Vector3.up;
        }
    }
}
