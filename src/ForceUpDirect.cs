/*
 * Keeps the object's up axis pointing world up every frame.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ForceUpDirect : MonoBehaviour
{
    void Update()
    {
        transform.up = Vector3.up;
    }
}
