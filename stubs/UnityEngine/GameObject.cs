// Stand-in for UnityEngine.GameObject (Unity engine): a named object in the scene with a
// transform, components and an active flag. Find looks up live objects by their path.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		static readonly List<GameObject> _live = new List<GameObject>();

		readonly List<Component> _components = new List<Component>();
		bool _activeSelf = true;

		public string name;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			_live.Add(this);
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (wasActive != activeInHierarchy)
			{
				// Unlike Unity, this stub reaches inactive children and disabled behaviours too.
				foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
				{
					behaviour.Call(wasActive ? "OnDisable" : "OnEnable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			_components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				// Unlike Unity, which waits until the object is active, this stub runs Awake at
				// once.
				behaviour.Call("Awake");
				if (activeInHierarchy)
				{
					behaviour.Call("OnEnable");
				}
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			if (transform is T)
			{
				return transform as T;
			}
			foreach (Component component in _components)
			{
				if (component is T)
				{
					return component as T;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Unlike Unity's default, this stub includes components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class
		{
			foreach (Component component in _components)
			{
				if (component is T)
				{
					found.Add(component as T);
				}
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Collect(found);
			}
		}

		/// <summary>
		/// A path such as "BattleEnvironment/ArenaLogic" starts at an object without a parent.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			// Unlike Unity, which searches every active object for a name without slashes, this
			// stub matches the first name only against objects without a parent, and checks
			// activeSelf only on that root, so an inactive descendant can still be returned.
			foreach (GameObject root in _live)
			{
				if (root.transform.parent == null && root.name == names[0] && root.activeSelf)
				{
					Transform found = root.transform;
					for (int i = 1; i < names.Length && found != null; i++)
					{
						found = found.Find(names[i]);
					}
					if (found != null)
					{
						return found.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The objects in the scene.
		/// </summary>
		internal static List<GameObject> Live
		{
			get { return new List<GameObject>(_live); }
		}

		internal IEnumerable<Component> Components
		{
			get { return _components.ToArray(); }
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy._activeSelf = _activeSelf;
			copy.layer = layer;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in _components)
			{
				// Unlike Unity's Instantiate, the copies get no Awake or OnEnable, and their
				// fields still point into the original hierarchy.
				copy._components.Add(component.CloneFor(copy));
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}

		internal void DestroyHierarchy()
		{
			// Unity defers destruction to the end of the frame and calls OnDisable before
			// OnDestroy, but this stub destroys at once and calls no OnDisable.
			foreach (Transform child in transform.Children())
			{
				child.gameObject.DestroyHierarchy();
			}
			transform.parent = null;
			_destroyed = true;
			foreach (Component component in _components)
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.Call("OnDestroy");
				}
				component._destroyed = true;
			}
			_live.Remove(this);
		}
	}
}
