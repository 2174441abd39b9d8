// Stand-in for the Unity engine (UnityEngine): a line drawn through points, kept as its points
// and widths.
namespace UnityEngine
{
    /// <summary>
    /// Only stores the points and widths and draws nothing, unlike Unity, which renders the line.
    /// </summary>
    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] m_positions = new Vector3[2];
        internal float m_startWidth = 1f, m_endWidth = 1f;

        public void SetVertexCount(int count)
        {
            Vector3[] positions = new Vector3[System.Math.Max(count, 0)];
            System.Array.Copy(m_positions, positions, System.Math.Min(System.Math.Max(count, 0), m_positions.Length));
            m_positions = positions;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            m_startWidth = start;
            m_endWidth = end;
        }

        internal override void AfterClone()
        {
            base.AfterClone();
            m_positions = (Vector3[])m_positions.Clone();
        }
    }
}
