// Stand-in for UnityEngine.Resources (Unity engine): reads the Resources folder that the build
// copies beside the program. As in Unity, the path leaves out the file's extension.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string directory = Path.GetDirectoryName(file);
			if (!Directory.Exists(directory))
			{
				return null;
			}
			foreach (string candidate in Directory.GetFiles(directory, Path.GetFileName(file) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(candidate) == Path.GetFileName(file))
				{
					return new TextAsset { text = File.ReadAllText(candidate) };
				}
			}
			return null;
		}
	}
}
