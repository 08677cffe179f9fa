// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): parts attached
// to a GameObject. As the engine does, a MonoBehaviour's own Awake runs when it is added, OnEnable
// then and whenever its object is switched on (OnDisable when off), Start before its first frame
// and Update every frame (see EngineLoop), and OnDestroy when its object is destroyed.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string name
		{
			get { return gameObject.name; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;

		static readonly System.Collections.Generic.Dictionary<string, System.Reflection.MethodInfo> _messages = new System.Collections.Generic.Dictionary<string, System.Reflection.MethodInfo>();

		internal void Call(string message, params object[] arguments)
		{
			string key = GetType().FullName + "." + message + "/" + arguments.Length;
			System.Reflection.MethodInfo found;
			if (!_messages.TryGetValue(key, out found))
			{
				System.Type[] types = System.Array.ConvertAll(arguments, argument => argument.GetType());
				for (System.Type type = GetType(); type != typeof(MonoBehaviour) && found == null; type = type.BaseType)
				{
					found = type.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, types, null);
				}
				_messages[key] = found;
			}
			if (found != null)
			{
				found.Invoke(this, arguments);
			}
		}
	}
}
