// Part of the Unity engine stand-in: LayerMask and the project's layer names.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Domino" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_Names, layerName);
        }
    }
}
