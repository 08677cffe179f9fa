// Stand-in for UnityEngine.TextAsset (Unity engine): the text of a file under Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
