/*
 * From the editor menu, places each child at the origin, then rotates it about Center's z-axis by
 * its index times SpaceAngle.
 */
using UnityEngine;


public class GridRotateAround : MonoBehaviour
{
    public Transform Center;
    public float SpaceAngle;
    public bool ResetRotate;
    [ContextMenu("Grid Item")]
    public void GridItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform node = transform.GetChild(i);
            node.transform.localPosition = Vector3.zero;
            // For example, with SpaceAngle 30 the third child (index 2) turns 60 degrees.
            node.RotateAround(Center.transform.position, Vector3.forward, i * SpaceAngle);
            if (ResetRotate)
            {
                node.rotation = Quaternion.identity;
            }
        }
    }

}
