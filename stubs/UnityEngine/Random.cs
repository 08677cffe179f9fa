// Stand-in for UnityEngine.Random (Unity engine): float ranges include both ends, int ranges
// exclude the maximum, as in Unity.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}
}
