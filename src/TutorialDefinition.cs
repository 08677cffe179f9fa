using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the tutorials, named by its id. A scripted tutorial overrides the hooks: whether it can
/// start, what it sets up when started, how it answers the GUI's events, and what it undoes when
/// completed or reset. A tutorial with no script of its own is done as soon as it starts. The
/// helpers show the tutorial's panels, arrows and highlights, read and set GUI states, and
/// schedule an event of its own for later.
/// </summary>
public class TutorialDefinition
{
	public enum CurrentHomeTab
	{
		BattleHome,
		Other
	}

	public readonly string Id;

	private readonly List<GameObject> _worldArrows = new List<GameObject>();

	public TutorialDefinition( string id )
	{
		Id = id;
	}

	public virtual bool CanBeStarted()
	{
		return true;
	}

	internal void Begin()
	{
		OnStarted();
	}

	protected virtual void OnStarted()
	{
		Complete();
	}

	public virtual void OnGUIEvent( string guiEvent )
	{
	}

	protected virtual void OnComplete()
	{
	}

	protected virtual void OnReset()
	{
	}

	internal void NotifyReset()
	{
		OnReset();
	}

	/// <summary>
	/// Marks the tutorial done for the player, and undoes what it set up.
	/// </summary>
	protected void Complete()
	{
		Singleton<TutorialManager>.Instance.CompleteTutorial( Id );
	}

	internal void NotifyCompleted()
	{
		OnComplete();
	}

	protected bool HasTutorialBeenCompleted( string id )
	{
		PlayerTutorialData.TutorialSaveData data = Singleton<TutorialManager>.Instance.PlayerData.GetTutorialData( id );
		return data != null && data.IsCompleted;
	}

	/// <summary>
	/// The tutorial character speaks the text of that id.
	/// </summary>
	protected void DisplayTutorialPanel( string textId )
	{
		GUITutorial.Instance.Panel = textId;
		GUIHelper.SetUIVisible( "TutorialCharacter", true );
	}

	/// <summary>
	/// The text of that id shows over the screen, which stays usable.
	/// </summary>
	protected void DisplayTutorialOverlayPanel( string textId )
	{
		GUITutorial.Instance.OverlayPanel = textId;
		GUIHelper.SetUIVisible( "TutorialCharacterOverlay", true );
	}

	protected void SpawnWorldArrow2d( string path, Vector3 position )
	{
		SpawnWorldArrow3d( path, position );
	}

	protected void SpawnWorldArrow3d( string path, Vector3 position )
	{
		GameObject arrow = (GameObject)Object.Instantiate( ResourceUtil.Load( path ) );
		arrow.transform.position = position;
		_worldArrows.Add( arrow );
	}

	protected void ClearWorldArrows()
	{
		foreach( GameObject arrow in _worldArrows )
		{
			Object.Destroy( arrow );
		}
		_worldArrows.Clear();
	}

	/// <summary>
	/// The battle hand's card of that id is highlighted.
	/// </summary>
	protected void SetupCardHighlight( string cardId )
	{
		GUITutorialHighlight.HighlightedCard = cardId;
		GUITutorialHighlight.EnableHighlight( GUITutorialHighlight.States.BattleCardHighlight );
	}

	protected void HighlightAllBattleCards()
	{
		GUITutorialHighlight.EnableHighlight( GUITutorialHighlight.States.BattleAllCardHighlight );
	}

	protected void ClearCardHighlights()
	{
		GUITutorialHighlight.HighlightedCard = null;
		GUITutorialHighlight.DisableHighlight( GUITutorialHighlight.States.BattleCardHighlight );
		GUITutorialHighlight.DisableHighlight( GUITutorialHighlight.States.BattleAllCardHighlight );
	}

	/// <summary>
	/// The AI puts down the card at the point, whatever its command points.
	/// </summary>
	protected void ForceAISpawn( string cardId, FixedVector2 position )
	{
		EntityDefinition card = GameData<GameData_Cards>.Instance.GetCard( cardId );
		if( card == null )
		{
			Debug.LogWarning( "No card " + cardId + " for the AI to spawn" );
			return;
		}
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		room.World.DeployEntity( card, 1, 1, 1, position, Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetRotation( 1 ) * FixedFloat.Deg2Rad, FixedFloat.Zero );
	}

	protected CurrentHomeTab GetCurrentTab()
	{
		return GUIHelper.IsUIVisble( "BattleHome" ) ? CurrentHomeTab.BattleHome : CurrentHomeTab.Other;
	}

	protected string GetGUIState( string category, string state )
	{
		return ( (UIMappings)UIVariableMappingManager.GetMapping( category ) ).GetState( state );
	}

	/// <summary>
	/// The GUI object at the path is put in the state named.
	/// </summary>
	protected void SetGUIObjectState( string path, string state )
	{
		GUITutorialState.ObjectStates[path] = state;
	}

	/// <summary>
	/// The event reaches this tutorial after the delay, in battle time.
	/// </summary>
	protected void ScheduleTriggerCallback( float delay, string guiEvent )
	{
		GameSimulation.Instance.TimedEventManager.AddTimedEvent( FixedFloat.FromFloat( delay ), ( a, b, c, d ) => OnGUIEvent( guiEvent ) );
	}
}
