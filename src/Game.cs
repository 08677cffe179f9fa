using System;
using UnityEngine;

/// <summary>
/// The running game: the first scene's object. Starting, it creates the managers (the
/// framework's first, then the game's), registers the data tables, the entity plugins, the game
/// states, the UI objects and the controller's action mappings (the first state, the start-up
/// alerts, resets the managers); each frame it updates the current game state and the players;
/// destroyed, it destroys the managers. It tells the game when the app gains or loses focus and
/// when the platform's user changes. In tools mode it is the admin tools, which change other
/// players' records.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance;

	public bool ToolsMode;

	public event Action OnGainedFocus;
	public event Action OnLostFocus;
	public event Action OnPlatformUserChanged;

	/// <summary>
	/// Frames a second, from the last frame's time.
	/// </summary>
	public float CurrentFPS
	{
		get { return Time.deltaTime > 0 ? 1.0f / Time.deltaTime : 0.0f; }
	}

	protected virtual void Awake()
	{
		Instance = this;
	}

	protected virtual void Start()
	{
		CreateManagers();
		RegisterData();
		RegisterPlugins();
		SetupStates();
		SetupUIObjects();
		SetupActionMappings();
	}

	private void Update()
	{
		GameUpdate( Time.deltaTime );
	}

	private void OnApplicationFocus( bool hasFocus )
	{
		Action focusChanged = hasFocus ? OnGainedFocus : OnLostFocus;
		if( focusChanged != null )
		{
			focusChanged();
		}
	}

	/// <summary>
	/// The platform's signed-in user changed.
	/// </summary>
	public void PlatformUserChanged()
	{
		if( OnPlatformUserChanged != null )
		{
			OnPlatformUserChanged();
		}
	}

	private void OnDestroy()
	{
		GameState.Shutdown();
		DestroyManagers();
	}

	protected virtual void CreateManagers()
	{
		Singleton<GameDataManager>.Create();
		Singleton<LocalisationManager>.Create();
		Singleton<Alert>.Create();
	}

	protected virtual void DestroyManagers()
	{
		Singleton<Alert>.Destroy();
		Singleton<LocalisationManager>.Destroy();
		Singleton<GameDataManager>.Destroy();
	}

	public virtual void ResetManagers()
	{
	}

	/// <summary>
	/// The sounds, which the game's tables name.
	/// </summary>
	protected virtual void RegisterData()
	{
		GameData<GameData_SoundDefinitions>.Register();
	}

	protected virtual void RegisterPlugins()
	{
	}

	protected virtual void SetupStates()
	{
	}

	public virtual void SetupUIObjects()
	{
	}

	public virtual void SetupActionMappings()
	{
	}

	/// <summary>
	/// The current game state, the UI's event system and the players run on.
	/// </summary>
	protected virtual void GameUpdate( float elapsedTime )
	{
		if( GameState.Current != null )
		{
			GameState.Current.Update( elapsedTime );
		}
		DrEventSystem.Instance.Update( elapsedTime );
		PlayerManager players = Singleton<PlayerManager>.Instance;
		for( int i = 0; i < players.GetNumPlayers(); i++ )
		{
			players.GetPlayer( i ).UpdateState();
		}
	}
}
