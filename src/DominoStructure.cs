/*
 * Declares an empty component type with no members of its own.
 */
using UnityEngine;

public class DominoStructure : MonoBehaviour
{
}
