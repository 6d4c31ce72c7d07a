// Part of the Unity engine stand-in: LineRenderer, the holder of a polyline's points.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        // Copies as many points as positionCount holds.
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }
}
