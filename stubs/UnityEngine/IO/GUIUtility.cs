// Stand-in for the Unity engine (UnityEngine): helpers that change GUI.matrix.
using System;

namespace UnityEngine
{
    public static class GUIUtility
    {
        /// <summary>Rotates the GUI by angle degrees (clockwise on screen, GUI y running down) around pivotPoint.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            double r = angle * Math.PI / 180.0;
            Matrix4x4 m = Matrix4x4.identity;
            m.m00 = (float)Math.Cos(r); m.m01 = -(float)Math.Sin(r);
            m.m10 = (float)Math.Sin(r); m.m11 = (float)Math.Cos(r);
            GUI.matrix = Multiply(AroundPivot(m, pivotPoint), GUI.matrix);
        }

        /// <summary>Scales the GUI by scale around pivotPoint.</summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Matrix4x4 m = Matrix4x4.identity;
            m.m00 = scale.x;
            m.m11 = scale.y;
            GUI.matrix = Multiply(AroundPivot(m, pivotPoint), GUI.matrix);
        }

        // translate(pivot) * m * translate(-pivot), for an m without translation.
        static Matrix4x4 AroundPivot(Matrix4x4 m, Vector2 p)
        {
            m.m03 = p.x - (m.m00 * p.x + m.m01 * p.y);
            m.m13 = p.y - (m.m10 * p.x + m.m11 * p.y);
            return m;
        }

        static Matrix4x4 Multiply(Matrix4x4 a, Matrix4x4 b)
        {
            float[,] x = Cells(a), y = Cells(b), z = new float[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) z[i, j] += x[i, k] * y[k, j];
            Matrix4x4 m;
            m.m00 = z[0, 0]; m.m01 = z[0, 1]; m.m02 = z[0, 2]; m.m03 = z[0, 3];
            m.m10 = z[1, 0]; m.m11 = z[1, 1]; m.m12 = z[1, 2]; m.m13 = z[1, 3];
            m.m20 = z[2, 0]; m.m21 = z[2, 1]; m.m22 = z[2, 2]; m.m23 = z[2, 3];
            m.m30 = z[3, 0]; m.m31 = z[3, 1]; m.m32 = z[3, 2]; m.m33 = z[3, 3];
            return m;
        }

        static float[,] Cells(Matrix4x4 m)
        {
            return new float[,]
            {
                { m.m00, m.m01, m.m02, m.m03 }, { m.m10, m.m11, m.m12, m.m13 },
                { m.m20, m.m21, m.m22, m.m23 }, { m.m30, m.m31, m.m32, m.m33 },
            };
        }
    }
}
