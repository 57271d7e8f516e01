// Stand-in for Unity's Random: seeded from the GAME_SEED environment variable (default 0) so runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int s) ? s : 0);

        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>Integer in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>Float in [min, max].</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
