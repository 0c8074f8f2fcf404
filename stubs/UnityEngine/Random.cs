// Stands in for the Unity engine: UnityEngine.Random (backed by System.Random, seedable).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>
        /// Unity's numbers differ for this seed.
        /// </summary>
        public static void InitState(int seed) { _random = new System.Random(seed); }

        /// <summary>min inclusive, max exclusive (returns min when max &lt;= min).</summary>
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);

        /// <summary>min and max inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(_random.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
