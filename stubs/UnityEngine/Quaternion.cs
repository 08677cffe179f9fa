// Stand-in for UnityEngine.Quaternion (Unity engine): a rotation that nothing here reads.
namespace UnityEngine
{
	public struct Quaternion
	{
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion();
		}
	}
}
