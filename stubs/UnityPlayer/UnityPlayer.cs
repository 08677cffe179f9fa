// Stand-in for the Unity player, the host program: it loads the first scene, builds its object, which
// carries Commanders, signs the platform's user in, and runs frames of a tenth of a second, at the
// pace of the clock. Its
// command line gives the account signed in (-account, "player" unless given), tools mode
// (-tools), the platform it runs as (-platform, e.g. Android), a second player that the platform
// account is linked to as well (-linked) and an automated test (-automatedTest). Lines typed on
// standard input stand for the user's touches: "press Category.Function", "set Category.Label
// text", "show Category", "wait N" (frames), "focus in", "focus out" and "quit". A category may
// name an entry of a list, as "CrateManager/CrateSlots/0". "drag Category/List/Index x y" is a
// touch dragged from that entry to the screen point (x, y), as Unity's event system delivers it;
// "button NAME" is a controller button pressed (Submit, Cancel, Up, Down, Left, Right); "user
// NAME" is the platform's user changed to NAME. The first scene also holds the main camera, whose
// image effects follow the quality level, and the start-up music; the application gains focus
// once the start has reached the front end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class UnityPlayer
{
	const float FrameTime = 0.1f;

	static readonly Dictionary<string, GameObject> Entries = new Dictionary<string, GameObject>();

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
		LoadFirstScene();
		GameObject scene = new GameObject("Game");
		Commanders game = scene.AddComponent<Commanders>();
		game.ToolsMode = args.Contains("-tools");

		string account = Option(args, "-account", "player");
		SignIn(account);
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
		EngineLoop.ApplicationFocus(true);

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
			case "user":
				SignIn(words[1]);
				scene.GetComponent<Commanders>().PlatformUserChanged();
				Frame();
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
			case "drag":
				GUIDraggableBattleCard card = Entry(words[1]).GetComponent<GUIDraggableBattleCard>();
				string[] point = words[2].Split(' ');
				float start = Time.unscaledTime;
				card.OnBeginDrag(new PointerEventData { clickTime = start });
				while (Time.unscaledTime - start <= 0.25f)
				{
					Frame();
				}
				card.OnEndDrag(new PointerEventData { position = new Vector2(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture)) });
				Frame();
				break;
			case "button":
				if (DrEventSystem.Instance.currentSelectedGameObject == null)
				{
					Entry("BattleDeck/Cards/0");
				}
				DrEventSystem.Instance.SendButton((DrControllerEventData.Button)Enum.Parse(typeof(DrControllerEventData.Button), words[1]), DrControllerEventData.ButtonState.Down);
				Console.WriteLine("selected: " + (DrEventSystem.Instance.currentSelectedGameObject == null ? "nothing" : DrEventSystem.Instance.currentSelectedGameObject.name));
				Frame();
				break;
			default:
				Console.WriteLine("! unknown command " + words[0]);
				break;
		}
		return true;
	}

	static void SignIn(string account)
	{
		PlayerId.PlayerIdManager.Instance.SignIn(account, account, Application.platform == RuntimePlatform.Android ? PlayerId.AccountType.GooglePlay : PlayerId.AccountType.Steam);
	}

	/// <summary>
	/// The first scene's own objects: the main camera with its image effects, off at the two
	/// lowest quality levels, and the start-up music's source.
	/// </summary>
	static void LoadFirstScene()
	{
		// Its settings are in place before it is enabled, as a scene's are.
		GameObject camera = new GameObject("Main Camera");
		camera.SetActive(false);
		camera.AddComponent<Camera>();
		MonoBehaviour[] effects =
		{
			camera.AddComponent<UnityStandardAssets.CinematicEffects.Bloom>(), camera.AddComponent<UnityStandardAssets.CinematicEffects.AmbientOcclusion>(),
			camera.AddComponent<UnityStandardAssets.CinematicEffects.TonemappingColorGrading>(), camera.AddComponent<UnityStandardAssets.CinematicEffects.LensAberrations>()
		};
		QualitySettingsBinding.ImageEffectEnabledEntry[] off = Array.ConvertAll(effects, effect => new QualitySettingsBinding.ImageEffectEnabledEntry { EffectName = effect.GetType().ToString(), Enabled = false });
		camera.AddComponent<QualitySettingsBinding>().ImageEffectsEntries = new[]
		{
			new QualitySettingsBinding.ImageEffectsEntry { QualityName = QualitySettings.names[0], ImageEffectSettings = off },
			new QualitySettingsBinding.ImageEffectsEntry { QualityName = QualitySettings.names[1], ImageEffectSettings = off }
		};
		camera.SetActive(true);
		GameObject music = new GameObject("StartupMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<StartupMusicLauncher>();
	}

	/// <summary>
	/// The objects of a list's entries, as the screen holds them (the battle's hand): built once,
	/// each with its entry's index, a controller node with a "Click" responder and the battle card's
	/// drag handler, its neighbours to the left and right; the first is selected, and a frame starts
	/// them.
	/// </summary>
	static GameObject Entry(string path)
	{
		string list = path.Substring(0, path.LastIndexOf('/'));
		if (!Entries.ContainsKey(list + "/0"))
		{
			int count = (int)Mapping(list.Substring(0, list.LastIndexOf('/'))).GetValue(list.Substring(list.LastIndexOf('/') + 1));
			GUIControllerNode previous = null;
			for (int index = 0; index < count; index++)
			{
				GameObject entry = new GameObject(list + "/" + index);
				entry.AddComponent<UIVariableObject>().VariableIndex = index;
				GUIControllerNode node = entry.AddComponent<GUIControllerNode>();
				node.EventResponders = new[] { new GUIActionCallback { ActionId = "Click" } };
				entry.AddComponent<GUIDraggableBattleCard>();
				if (previous != null)
				{
					previous.selectOnRight = node;
					node.selectOnLeft = previous;
				}
				previous = node;
				Entries[entry.name] = entry;
			}
			if (count > 0)
			{
				DrEventSystem.Instance.SetSelectedGameObject(Entries[list + "/0"]);
				Frame();
			}
		}
		if (!Entries.ContainsKey(path))
		{
			throw new ArgumentException("nothing is shown at " + path);
		}
		return Entries[path];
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
