// Stand-in for UnityEngine.AudioSource (Unity engine): a sound player that keeps whether it has
// been told to play; no sound comes out.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}
}
