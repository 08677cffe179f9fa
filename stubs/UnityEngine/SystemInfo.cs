// Stand-in for UnityEngine.SystemInfo (Unity engine): the machine's name.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceName { get { return System.Environment.MachineName; } }
	}
}
