// Stand-in for UnityEngine's Random (the engine is not here): Range (int: max exclusive, float: max
// inclusive) and value, from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static float value
        {
            get
            { return (float)source.NextDouble(); }
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)source.NextDouble();
        }
    }
}
