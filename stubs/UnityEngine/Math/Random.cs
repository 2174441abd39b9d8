// Stand-in for the Unity engine (UnityEngine), written for this project: real maths, no engine.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        // Host.Reset starts the sequence again from a fixed seed, so each test sees the same draws.
        internal static void Reset(int seed) { s_Random = new System.Random(seed); }

        // 0..1 with both ends included.
        public static float value
        {
            get { return s_Random.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // min..max with both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; a reversed range gives a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return s_Random.Next(min, max);
            }
            if (min > max)
            {
                return max + 1 + s_Random.Next(0, min - max);
            }
            return min;
        }
    }
}
