// Stand-in for Unity's Random: integer ranges from a seedable System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // max is excluded; min when the range is empty
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        }

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }
    }
}
