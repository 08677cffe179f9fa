// Stand-in for the rendering members of the Unity engine that the game calls: they keep the state
// that they are given and draw nothing. A camera maps world and viewport points one to one.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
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
