using UnityEngine;

/// <summary>
/// Watching a replay: the record's battle is fought again in a replay room against the same AI,
/// its deploys made at the steps they were made, with nothing counted. Its result shows when it
/// ends; the room goes when the state is left.
/// </summary>
public class GameState_WatchReplay : GameState
{
	public BattleReplayData ReplayData;

	/// <summary>
	/// As GameState_Battle's, for the home side, once the replay has ended.
	/// </summary>
	public string Result = string.Empty;

	public override void Activate()
	{
		LocalAIDefinition ai = GameData<GameData_LocalAI>.Instance.GetOpponent( ReplayData.AwayPlayer.AIId );
		BattleRoom room = Singleton<MatchMakingManager>.Instance.CreateRoom( ai, ReplayData.HomePlayer.Level, true );
		room.ReplayData = ReplayData;
		room.Start();
		Result = string.Empty;
		if( GUIPlayerInfoManager.Instance != null )
		{
			GUIPlayerInfoManager.Instance.SetLocalPlayer( Singleton<PlayerManager>.Instance.DefaultPlayer );
			GUIPlayerInfoManager.Instance.SetEnemyAI( ai );
		}
	}

	public override void Deactivate()
	{
		Singleton<BattleManager>.Instance.CurrentGame.Shutdown();
		Singleton<BattleManager>.Instance.CurrentGame = null;
	}

	public override void Update( float elapsedTime )
	{
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		Singleton<BattleManager>.Instance.OnUpdate( elapsedTime );
		if( room.BattleState.Ended && Result == string.Empty )
		{
			Result = GameState_Battle.Outcome( room ) + " " + GameState_Battle.Stars( 0 ) + "-" + GameState_Battle.Stars( 1 );
			Debug.Log( "Replay ended: " + Result );
		}
	}
}
