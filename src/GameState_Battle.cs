using PlayerIOClient;
using UnityEngine;

/// <summary>
/// A battle runs, the local AI playing the other side. When it ends, the player's stars and the
/// result are reported, the battle and the cards used are counted, a ranked battle's rating is
/// won or lost, and the battle's replay record, with its deploys, is saved; added to the battle
/// history, it gives the battle's rewards (crate, supplies, reinforcements). The battle screen
/// showing, on the first frame, and the result screen opening are told to the tutorial.
/// </summary>
public class GameState_Battle : GameState
{
	private bool _shown;
	private bool _ended;
	private StorageCache _replay;

	/// <summary>
	/// The result of the battle that ended last, as "win", "loss" or "draw" and the stars.
	/// </summary>
	public string Result = string.Empty;

	public override void Activate()
	{
		_ended = false;
		_replay = null;
		_shown = false;
		Result = string.Empty;
		GUIHelper.SetUIVisible( "BattleResult", false );
		GUIHelper.SetUIVisible( "BattleUI", true );
	}

	public override void Deactivate()
	{
		GUIHelper.SetUIVisible( "BattleUI", false );
	}

	public override void Update( float elapsedTime )
	{
		if( !_shown )
		{
			_shown = true;
			Singleton<TutorialManager>.Instance.OnGUIEvent( "BattleUIVisible" );
		}
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		Singleton<BattleManager>.Instance.OnUpdate( elapsedTime );
		LocalAI.Update( room );
		if( room.BattleState.Ended && !_ended )
		{
			_ended = true;
			EndBattle( room );
		}
		if( _replay != null && _replay.State == ServerAPI_Storage.State.Loaded )
		{
			Singleton<PlayerBattleHistory>.Instance.AppendHistory( _replay.DatabaseObject.Key );
			_replay = null;
		}
		Singleton<PlayerBattleHistory>.Instance.UpdateLoad();
		if( _ended && _replay == null )
		{
			Singleton<PlayerBattleHistory>.Instance.FixupMissingBattles();
		}
	}

	/// <summary>
	/// A side's stars: the other side's towers destroyed, all three with its crown tower.
	/// </summary>
	public static int Stars( int side )
	{
		int crown1, towers1, crown2, towers2;
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTowerCounts( out crown1, out towers1, out crown2, out towers2 );
		int crown = side == 0 ? crown2 : crown1;
		int towers = side == 0 ? towers2 : towers1;
		return crown == 0 ? 3 : 2 - towers;
	}

	/// <summary>
	/// "win", "loss" or "draw" for the local side of an ended battle.
	/// </summary>
	public static string Outcome( BattleRoom room )
	{
		return room.BattleState.Winner == -1 ? "draw" : ( room.BattleState.Winner == room.LocalPlayerSide ? "win" : "loss" );
	}

	private void EndBattle( BattleRoom room )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		int side = room.LocalPlayerSide;
		int winner = room.BattleState.Winner;
		int stars = Stars( side );
		int enemyStars = Stars( 1 - side );
		string result = Outcome( room );
		Result = result + " " + stars + "-" + enemyStars;
		Debug.Log( "Battle ended: " + Result );
		DeltaDNASystem.MatchEndedEvent.Send( result, stars );

		player.PlayerStats.BattleCount++;
		player.PlayerStats.ApplyCardsUsed();
		player.PlayerStats.ResetCardsUsed();

		bool ranked = room.MatchType != BattleRoom.GameType.Multiplayer;
		int rating = player.PlayerRating.RatingValue;
		if( ranked && winner != -1 )
		{
			GameData_BattleParameters parameters = GameData<GameData_BattleParameters>.Instance;
			player.PlayerRating.AddRatingWithTicker( winner == side ? parameters.RatingWin : -System.Math.Min( parameters.RatingLoss, rating ) );
			player.PlayerRating.SaveUpdatedRatingValue();
		}

		DatabaseObject replay = new DatabaseObject();
		replay.Set( "HomePlayerId", player.Id ).Set( "HomeScore", stars ).Set( "HomeRating", rating ).Set( "HomeLevel", player.PlayerInfo.Level );
		replay.Set( "AwayIsAI", true ).Set( "AwayAIId", LocalAI.Opponent.Id ).Set( "AwayScore", enemyStars ).Set( "AwayRating", LocalAI.Opponent.DisplayRating );
		replay.Set( "MatchEnd", ServerAPI_Time.Now.Ticks ).Set( "Ranked", ranked ).Set( "Deploys", room.Deploys );
		_replay = ServerAPI_Storage.CreateData( "ReplayData", null, replay );
		player.RequestSave();

		GUIHelper.SetUIVisible( "BattleResult", true );
		Singleton<TutorialManager>.Instance.OnGUIEvent( "EndOfBattleUIOpen" );
		Singleton<TutorialManager>.Instance.OnGUIEvent( "DelayEndOfBattleUIOpen" );
	}
}
