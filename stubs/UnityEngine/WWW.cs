// Stand-in for UnityEngine.WWW (Unity engine): a web request. Nothing here makes one.
namespace UnityEngine
{
	public class WWW
	{
	}
}
