// Stand-in for UnityEngine.SceneManagement (Unity engine): engine scenes are not here, so the
// active scene is the one the host names (the first scene, unless told otherwise).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static string activeSceneName = "Main";

		public static Scene GetActiveScene()
		{
			return new Scene { name = activeSceneName };
		}
	}
}
