// Stand-in for UnityEngine.Time (Unity engine): the host's frame loop advances it.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		public static void Advance(float elapsed)
		{
			deltaTime = elapsed;
			unscaledTime += elapsed;
			frameCount++;
		}
	}
}
