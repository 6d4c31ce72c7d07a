/*
 * Spins the object by speed degrees per second, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoRotate : MonoBehaviour
{
    public Vector3 speed;

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime);
    }
}
