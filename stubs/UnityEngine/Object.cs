// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object. A destroyed
// object reads as false, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj._destroyed;
		}

		public static Object Instantiate(Object original)
		{
			GameObject gameObject = original as GameObject;
			return gameObject != null ? gameObject.Clone(null) : original;
		}

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.DestroyHierarchy();
			}
			else if (!ReferenceEquals(obj, null))
			{
				obj._destroyed = true;
			}
		}
	}
}
