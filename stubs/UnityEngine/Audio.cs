// Stand-in for UnityEngine.AudioSource (Unity engine): a sound player; no sound comes out, and
// Play logs that its object's sound plays.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Log("Sound " + gameObject.name + " plays");
		}
	}
}
