// Stand-in for the Unity engine (UnityEngine), written for this project: real maths, no engine.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Only the edges and Contains(Vector2) exist here; Unity's Rect also has position, size,
    /// center, Overlaps and a Contains taking Vector3, which this stub lacks.
    /// </summary>
    public struct Rect
    {
        private float m_x;
        private float m_y;
        private float m_width;
        private float m_height;

        public Rect(float left, float top, float width, float height)
        {
            m_x = left;
            m_y = top;
            m_width = width;
            m_height = height;
        }

        public float x { get { return m_x; } set { m_x = value; } }
        public float y { get { return m_y; } set { m_y = value; } }
        public float width { get { return m_width; } set { m_width = value; } }
        public float height { get { return m_height; } set { m_height = value; } }

        // Setting a min edge keeps the max edge; setting a max edge keeps the min edge.
        public float xMin
        {
            get { return m_x; }
            set { float max = xMax; m_x = value; m_width = max - m_x; }
        }

        public float yMin
        {
            get { return m_y; }
            set { float max = yMax; m_y = value; m_height = max - m_y; }
        }

        public float xMax
        {
            get { return m_x + m_width; }
            set { m_width = value - m_x; }
        }

        public float yMax
        {
            get { return m_y + m_height; }
            set { m_height = value - m_y; }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public override bool Equals(object other)
        {
            if (!(other is Rect))
            {
                return false;
            }
            Rect o = (Rect)other;
            return m_x.Equals(o.m_x) && m_y.Equals(o.m_y) && m_width.Equals(o.m_width) && m_height.Equals(o.m_height);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(m_x, m_y, m_width, m_height);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})",
                m_x, m_y, m_width, m_height);
        }
    }
}
