// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object.
namespace UnityEngine
{
	public class Object
	{
	}
}
