// Stand-in for the Unity player, the host program: it loads the first scene, builds its object, which
// carries Commanders, signs the platform's user in, and runs frames of a tenth of a second, at the
// pace of the clock. Its
// command line gives the account signed in (-account, "player" unless given), tools mode
// (-tools), the platform it runs as (-platform, e.g. Android), a second player that the platform
// account is linked to as well (-linked) and an automated test (-automatedTest). Lines typed on
// standard input stand for the user's touches: "press Category.Function", "set Category.Label
// text", "show Category", "wait N" (frames), "focus in", "focus out" and "quit". A category may
// name an entry of a list, as "CrateManager/CrateSlots/0".
using System;
using System.Linq;
using UnityEngine;

public static class UnityPlayer
{
	const float FrameTime = 0.1f;

	static void Frame()
	{
		System.Threading.Thread.Sleep((int)(FrameTime * 1000));
		EngineLoop.RunFrame(FrameTime);
	}

	static string Option(string[] args, string name, string fallback)
	{
		int index = Array.IndexOf(args, name);
		return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
	}

	public static void Main(string[] args)
	{
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Option(args, "-platform", "WindowsPlayer"));
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
		GameObject scene = new GameObject("Game");
		Commanders game = scene.AddComponent<Commanders>();
		game.ToolsMode = args.Contains("-tools");

		string account = Option(args, "-account", "player");
		PlayerId.PlayerIdManager.Instance.SignIn(account, account, Application.platform == RuntimePlatform.Android ? PlayerId.AccountType.GooglePlay : PlayerId.AccountType.Steam);
		string linked = Option(args, "-linked", null);
		Frame();
		if (linked != null)
		{
			PlayerId.PlayerId.RequestMerge(new PlayerId.PlayerAccount { Id = linked });
		}
		for (int frame = 0; frame < 100 && !(GameState.Current is GameState_FrontEnd || GameState.Current is GameState_Tools || GameState.Current is GameState_AccountConflict); frame++)
		{
			Frame();
		}

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3);
			try
			{
				if (!Run(scene, words))
				{
					break;
				}
			}
			catch (Exception exception)
			{
				Console.WriteLine("! " + line + ": " + exception.Message);
			}
		}
		UnityEngine.Object.Destroy(scene);
	}

	static bool Run(GameObject scene, string[] words)
	{
		switch (words[0])
		{
			case "":
				break;
			case "quit":
				return false;
			case "wait":
				for (int frame = int.Parse(words[1]); frame > 0; frame--)
				{
					Frame();
				}
				break;
			case "focus":
				EngineLoop.ApplicationFocus(words[1] == "in");
				break;
			case "press":
				Mapping(words[1].Substring(0, words[1].LastIndexOf('.'))).ExecuteFunction(words[1].Substring(words[1].LastIndexOf('.') + 1));
				Frame();
				break;
			case "set":
				UIMappings target = Mapping(words[1].Substring(0, words[1].LastIndexOf('.')));
				string name = words[1].Substring(words[1].LastIndexOf('.') + 1);
				string text = words.Length > 2 ? words[2] : string.Empty;
				if (target.LabelNames.Contains(name))
				{
					target.SetLabel(name, text);
				}
				else
				{
					target.SetValue(name, float.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
				}
				break;
			case "show":
				Show(words[1], Mapping(words[1]));
				break;
			default:
				Console.WriteLine("! unknown command " + words[0]);
				break;
		}
		return true;
	}

	/// <summary>
	/// "Category", or an entry of one of its lists: "Category/List/Index", and so on down.
	/// </summary>
	static UIMappings Mapping(string path)
	{
		string[] parts = path.Split('/');
		UIObjectInterface mapping = UIVariableMappingManager.GetMapping(parts[0]);
		for (int i = 1; i + 1 < parts.Length; i += 2)
		{
			mapping = ((UIMappings)mapping).GetObject(parts[i], int.Parse(parts[i + 1]));
		}
		if (mapping == null)
		{
			throw new ArgumentException("nothing is shown at " + path);
		}
		return (UIMappings)mapping;
	}

	static void Show(string path, UIMappings mapping)
	{
		Console.WriteLine("[" + path + "]");
		foreach (string label in mapping.LabelNames)
		{
			Console.WriteLine("  " + label + ": " + mapping.GetLabel(label).Replace("\n", "\n    "));
		}
		foreach (string value in mapping.ValueNames)
		{
			Console.WriteLine("  " + value + " = " + mapping.GetValue(value));
		}
		foreach (string state in mapping.StateNames)
		{
			Console.WriteLine("  " + state + " is " + mapping.GetState(state));
		}
	}
}
