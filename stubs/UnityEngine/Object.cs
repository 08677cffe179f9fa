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

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// The components of that type on the active objects of the scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : class
		{
			System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
			foreach (GameObject gameObject in GameObject.Live)
			{
				if (gameObject.activeInHierarchy)
				{
					foreach (Component component in gameObject.Components)
					{
						if (component is T)
						{
							found.Add(component as T);
						}
					}
				}
			}
			return found.ToArray();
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
