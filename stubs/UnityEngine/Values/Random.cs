// Stand-in for the Unity engine: Random, a seedable generator shared by the whole program.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly object s_Lock = new object();
        static System.Random s_Generator = new System.Random();

        public static void InitState(int seed)
        {
            lock (s_Lock) s_Generator = new System.Random(seed);
        }

        // Max is exclusive; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_Lock) return s_Generator.Next(min, max);
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get
            {
                lock (s_Lock) return (float)(s_Generator.Next(0, 16777217) / 16777216.0);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
