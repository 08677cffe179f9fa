// Stand-in for UnityEngine.Application (Unity engine): the platform that the build runs as, which
// the host sets (the Windows player unless told otherwise); never the editor.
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
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static bool isEditor
		{
			get { return false; }
		}
	}
}
