// Stand-in for the animation members of the Unity engine that the game calls. They keep the
// state that they are given and play nothing: an Animator's parameters, layers and states are
// what its owner declares, and its current states change only when they are set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimatorControllerParameter
	{
		public string name;
		public int nameHash { get { return Animator.StringToHash(name); } }
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash;
		public float normalizedTime;

		public bool IsName(string name)
		{
			return Animator.StringToHash(name) == fullPathHash;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();

		public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
		public List<string> layerNames = new List<string> { "Base Layer" };
		public List<string> states = new List<string>();
		public AnimatorStateInfo[] currentStates = new AnimatorStateInfo[1];
		public List<int> triggers = new List<int>();
		public float speed = 1;

		/// <summary>
		/// FNV-1a of the name: the same name always gives the same hash.
		/// </summary>
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
			{
				hash = (hash ^ c) * 16777619;
			}
			return (int)hash;
		}

		public int layerCount { get { return layerNames.Count; } }
		public string GetLayerName(int layer) { return layerNames[layer]; }
		public bool HasState(int layer, int stateHash) { return states.Exists(state => StringToHash(state) == stateHash); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return currentStates[layer]; }
		public void Rebind() { _bools.Clear(); }
		public bool GetBool(int id) { bool value; return _bools.TryGetValue(id, out value) && value; }
		public void SetBool(int id, bool value) { _bools[id] = value; }
		public void SetInteger(int id, int value) { }
		public void SetFloat(int id, float value) { }
		public void SetTrigger(int id) { triggers.Add(id); }
		public void Update(float deltaTime) { }
	}

	public class AnimationClip : Object
	{
		public float length;
		public void SampleAnimation(GameObject go, float time)
		{
		}
	}
}
