// Stand-in for the engine's frame loop, which the host runs: each frame advances Time, then runs
// Start (once, before its first frame) and Update on every enabled MonoBehaviour of the active
// objects. The app gaining or losing focus is told to every MonoBehaviour.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject gameObject in GameObject.Live)
			{
				foreach (Component component in gameObject.Components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null)
					{
						yield return behaviour;
					}
				}
			}
		}

		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.isActiveAndEnabled)
				{
					if (!behaviour._started)
					{
						behaviour._started = true;
						behaviour.Call("Start");
					}
					behaviour.Call("Update");
				}
			}
		}

		public static void ApplicationFocus(bool hasFocus)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				behaviour.Call("OnApplicationFocus", hasFocus);
			}
		}
	}
}
