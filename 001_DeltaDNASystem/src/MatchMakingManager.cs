using System;
using UnityEngine;

/// <summary>
/// Starts battles. The opponent is the local AI: the one that a tutorial forces, else the one
/// named, else one for the player's rating. The player's deck is the hand, in the order that a
/// tutorial gives, on side 0, against the AI on side 1, in the player's arena.
/// </summary>
public class MatchMakingManager : Singleton<MatchMakingManager>
{
	public void JoinGame( string opponentId, BattleRoom.GameType gameType )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		LocalAIDefinition ai = LocalAI.ForcedAI ?? ( opponentId != null ? GameData<GameData_LocalAI>.Instance.GetOpponent( opponentId ) : GameData<GameData_LocalAI>.Instance.GetRandomOpponent( player ) );

		BattleManager battles = Singleton<BattleManager>.Instance;
		if( battles.CurrentGame != null )
		{
			battles.CurrentGame.Shutdown();
		}
		Singleton<BattleEnvironmentManager>.Instance.SetArena( player.PlayerRating.Arena, true );

		BattleRoom room = new BattleRoom( ServerAPI_Time.Now, 0, player.PlayerInfo.Level, ai.PlayerLevel );
		room.MatchId = Guid.NewGuid().ToString( "N" );
		room.MatchType = gameType;
		Card[] deck = player.CurrentDeck.GetCards();
		int[] order = BattleRoom.LocalPlayerCardIndices;
		room.LocalPlayerBattleCards = new BattleCards( order == null ? deck : Array.ConvertAll( order, index => deck[index] ) );
		battles.CurrentGame = room;
		room.Start();
		LocalAI.Start( ai, 1 );
		if( GUIPlayerInfoManager.Instance != null )
		{
			GUIPlayerInfoManager.Instance.SetLocalPlayer( player );
			GUIPlayerInfoManager.Instance.SetEnemyAI( ai );
		}
		player.PlayerStats.ResetCardsUsed();

		Debug.Log( "Battle " + room.MatchId + " against " + ai.Id );
		DeltaDNASystem.MatchStartedEvent.Send();
		GameState.Switch<GameState_Battle>();
	}
}
