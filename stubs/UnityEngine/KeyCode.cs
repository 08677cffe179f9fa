// Stand-in for UnityEngine.KeyCode (Unity engine): the keys that the game maps.
namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}
}
