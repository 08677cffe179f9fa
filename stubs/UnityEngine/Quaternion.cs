// Stand-in for UnityEngine.Quaternion (Unity engine): keeps the Euler angles it was made from.
namespace UnityEngine
{
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion rotation = new Quaternion();
			rotation.eulerAngles = new Vector3(x, y, z);
			return rotation;
		}
	}
}
