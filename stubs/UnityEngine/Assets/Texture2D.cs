// Part of the Unity engine stand-in: textures (a blank placeholder unless a .png was loaded).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }

    public class Texture2D : Texture
    {
        // A 1 x 1 transparent PNG, what a blank placeholder encodes to.
        static readonly byte[] s_BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        byte[] m_Png;

        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            m_Png = (byte[])data.Clone();
            // PNG header: width and height are big-endian at bytes 16 and 20.
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        public byte[] EncodeToPNG() { return (byte[])(m_Png ?? s_BlankPng).Clone(); }
    }
}
