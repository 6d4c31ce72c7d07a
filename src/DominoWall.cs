/*
 * Declares a component type that derives from DominoStructure and adds no members.
 */
using UnityEngine;

public class DominoWall : DominoStructure
{
}
