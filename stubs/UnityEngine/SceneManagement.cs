// Stand-in for UnityEngine.SceneManagement (Unity engine): engine scenes are not here, so the
// active scene is the one the host names (the first scene, unless told otherwise), and loading a
// scene destroys every object of the one before.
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

		public static void LoadScene(string sceneName)
		{
			foreach (GameObject gameObject in GameObject.Live)
			{
				if (gameObject && gameObject.transform.parent == null)
				{
					Object.Destroy(gameObject);
				}
			}
			activeSceneName = sceneName;
		}
	}
}
