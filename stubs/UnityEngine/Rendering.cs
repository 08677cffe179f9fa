// Stand-in for the rendering members of the Unity engine that the game calls: they keep the state
// that they are given and draw nothing. A camera maps world and viewport points one to one.
namespace UnityEngine
{
	public enum DepthTextureMode
	{
		None,
		Depth,
		DepthNormals
	}

	public enum LightShadows
	{
		None,
		Hard,
		Soft
	}

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	/// <summary>
	/// The quality levels by name, and the one in use.
	/// </summary>
	public static class QualitySettings
	{
		static int _level;

		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel()
		{
			return _level;
		}

		public static void SetQualityLevel(int index)
		{
			_level = index;
		}
	}

	public class Camera : Behaviour
	{
		public DepthTextureMode depthTextureMode;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class MeshRenderer : Behaviour
	{
	}
}
