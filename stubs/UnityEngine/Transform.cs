// Stand-in for UnityEngine.Transform (Unity engine): the place of a GameObject in the hierarchy.
// A world position is the parent's position plus the local position; rotation and scale are
// kept as given and not applied.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable<Transform>
	{
		readonly List<Transform> _children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}
			_parent = newParent;
			if (_parent != null)
			{
				_parent._children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
		}

		public Vector3 position
		{
			get
			{
				Vector3 parentPosition = _parent == null ? new Vector3() : _parent.position;
				return new Vector3(parentPosition.x + localPosition.x, parentPosition.y + localPosition.y, parentPosition.z + localPosition.z);
			}
			set
			{
				Vector3 parentPosition = _parent == null ? new Vector3() : _parent.position;
				localPosition = new Vector3(value.x - parentPosition.x, value.y - parentPosition.y, value.z - parentPosition.z);
			}
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 world = position;
			return new Vector3(point.x - world.x, point.y - world.y, point.z - world.z);
		}

		public Transform Find(string childName)
		{
			// Unlike Unity, which accepts a path such as "a/b", this stub matches only a direct
			// child's exact name.
			return _children.Find(child => child.name == childName);
		}

		internal List<Transform> Children()
		{
			return new List<Transform>(_children);
		}

		public IEnumerator<Transform> GetEnumerator()
		{
			return Children().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
