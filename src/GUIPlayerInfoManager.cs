/*
 * Holds three GUIPlayerInfo handlers, for the local, enemy and viewed player, and exposes them to
 * the UI as child objects. It also provides a rename-needed state and an app-rating function.
 * RegisterUIMappings stores the registered instance in the static Instance, which GUIPlayerInfo's
 * ViewPlayer function uses to fill the viewed slot. Setting the enemy points its customisation at
 * the local player's so their colours can avoid each other.
 */
using System;
using UnityEngine;

/*
	PlayerInfoManager UI Mapping
*/
public class GUIPlayerInfoManager : UIMappings
{
	/// <summary>
	/// Null until RegisterUIMappings runs; each later registration replaces it.
	/// </summary>
	public static GUIPlayerInfoManager Instance = null;
	public static readonly int _sPlayer_DefaultName = StringUID.GenerateUID("Player_DefaultName");

	public const string MappingCategory = "PlayerInfoManager";
	private GUIPlayerInfo _localPlayer = new GUIPlayerInfo();
	private GUIPlayerInfo _enemyPlayer = new GUIPlayerInfo();
	private GUIPlayerInfo _viewedPlayer = new GUIPlayerInfo();
	#region public Methods
	public static void RegisterUIMappings()
	{
		GUIPlayerInfoManager mapping = new GUIPlayerInfoManager();
		mapping.RegisterMappings(MappingCategory);
		Instance = mapping;
	}

	public GUIPlayerInfoManager()
	{
		AddObjects(typeof(Objects), GetObjectEntry);
		AddFunctions(typeof(Functions), ExecuteFunction);
		AddStates(typeof(States), GetBooleanStateTable<States>(), GetState);
	}
	
	public void SetLocalPlayer(Player player)
	{
		_localPlayer.SetPlayer(player);
	}
	
	public void SetEnemyPlayer(Player player)
	{
		_enemyPlayer.SetPlayer(player);
		// The enemy's default colour is set to 0, and it is told to avoid the local player's
		// customisation. The AI path below does the same.
		_enemyPlayer.Customisation.DefaultAllianceColour = 0f;
		_enemyPlayer.Customisation.AvoidConflictsWith = _localPlayer.Customisation;
	}
	
	public void SetEnemyAI(LocalAIDefinition ai)
	{
		_enemyPlayer.SetAI(ai);
		_enemyPlayer.Customisation.DefaultAllianceColour = 0f;
		_enemyPlayer.Customisation.AvoidConflictsWith = _localPlayer.Customisation;
	}
	
	public void SetViewedPlayer(Player player)
	{
		_viewedPlayer.SetPlayer(player);
		// In tools mode only, the viewed player's deck, crates and battle history are loaded into
		// the shared managers, replacing what they held.
		if (Game.Instance.ToolsMode && player != null) 
		{
			GUIPlayerDeck.Instance.SyncCards(player);
			Singleton<CrateManager>.Instance.PlayerData = player.CrateData;
			GUICrateManager.Instance.SyncCrates();
			Singleton<PlayerBattleHistory>.Instance.LoadHistory(player.Id);
		}
	}
	#endregion

	public GUIPlayerInfo LocalPlayer { get { return _localPlayer; } }
	public GUIPlayerInfo EnemyPlayer { get { return _enemyPlayer; } }
	public GUIPlayerInfo ViewedPlayer { get { return _viewedPlayer; } }
	#region internal Methods
	private enum Functions : int
	{
		DisplayAppRatingPopup = 0
	}

	private enum Objects : int
	{
		LocalPlayer = 0,
		EnemyPlayer,
		ViewedPlayer
	}

	/// <summary>
	/// index is unused, and an unknown id returns null.
	/// </summary>
	private UIObjectInterface GetObjectEntry(Int32 list, Int32 index)
	{
		UIObjectInterface item = null;
		switch((Objects)list)
		{
		case Objects.LocalPlayer:
			item = _localPlayer;
			break;
		case Objects.EnemyPlayer:
			item = _enemyPlayer;
			break;
		case Objects.ViewedPlayer:
			item = _viewedPlayer;
			break;
		}
		return item;
	}

	private enum States : int
	{
		NeedToChangePlayerName
	}

	private string GetState(int state)
	{
		string retVal = string.Empty;
		switch ((States)state)
		{
		case States.NeedToChangePlayerName:
			// Disabled until the local player is set. The default-alias flag and the localised
			// default name must both match.
			if(_localPlayer.PlayerObject != null && _localPlayer.PlayerObject.PlayerInfo.UseDefaultAlias && _localPlayer.PlayerObject.PlayerInfo.DisplayName == GUIString.GetString(_sPlayer_DefaultName))
			{
				retVal = "Enabled";
			}
			else
			{
				retVal = "Disabled";
			}
			break;
		}
		return retVal;
	}

	private void ExecuteFunction(int id)
	{
		switch ((Functions)id)
		{
		case Functions.DisplayAppRatingPopup:
			// The review prompt appears only when the app-rating instance exists and reports that
			// the app can be rated.
			if(AppRatingManager.AppRatingInstance != null && AppRatingManager.AppRatingInstance.CanRateApp)
			{
				AppRatingManager.AppRatingInstance.AskForReview();
			}
			break;
		}
	}
	#endregion
}
