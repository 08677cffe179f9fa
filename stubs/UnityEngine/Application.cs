// Stand-in for UnityEngine.Application (Unity engine): this build runs as the Windows player.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor,
		WindowsPlayer,
		Android,
		IPhonePlayer,
		PS4,
		XboxOne
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.WindowsPlayer; }
		}
	}
}
