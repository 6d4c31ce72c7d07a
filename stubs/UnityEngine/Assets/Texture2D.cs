// Part of the Unity engine stand-in: textures (a blank placeholder unless a .png was loaded).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        // A 1 x 1 transparent PNG, what a blank placeholder encodes to.
        static readonly byte[] s_BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        byte[] m_Png;

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            m_Png = (byte[])data.Clone();
            return true;
        }

        public byte[] EncodeToPNG() { return (byte[])(m_Png ?? s_BlankPng).Clone(); }
    }
}
