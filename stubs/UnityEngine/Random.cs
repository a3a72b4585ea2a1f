// Stand-in for UnityEngine.Random: seedable through InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _rng = new System.Random();

        public static void InitState(int seed) => _rng = new System.Random(seed);

        // In [0, 1], both ends included.
        public static float value => (float)(_rng.Next(0, 16777217) / 16777216.0);

        // Excludes max; returns min when max <= min.
        public static int Range(int min, int max) => max > min ? _rng.Next(min, max) : min;

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
