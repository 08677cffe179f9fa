// Stand-in for UnityEngine.Cursor (Unity engine): keeps whether the pointer is shown.
namespace UnityEngine
{
	public static class Cursor
	{
		public static bool visible = true;
	}
}
