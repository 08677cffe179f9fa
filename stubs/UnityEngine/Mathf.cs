// Stand-in for UnityEngine.Mathf (Unity engine): float helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float value) { return Math.Abs(value); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int FloorToInt(float value) { return (int)Math.Floor(value); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01(float value) { return Clamp(value, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}
}
