using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts battles. The opponent is the local AI: the one that a tutorial forces, else the one
/// named, else one for the player's rating. The player's deck is drawn into the hand, the cards
/// that a tutorial gives first, then the rest in the deck's order, on side 0, against the AI on
/// side 1, in the player's arena.
/// </summary>
public class MatchMakingManager : Singleton<MatchMakingManager>
{
	public void JoinGame( string opponentId, BattleRoom.GameType gameType )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		LocalAIDefinition ai = LocalAI.ForcedAI ?? ( opponentId != null ? GameData<GameData_LocalAI>.Instance.GetOpponent( opponentId ) : GameData<GameData_LocalAI>.Instance.GetRandomOpponent( player ) );

		BattleRoom room = CreateRoom( ai, player.PlayerInfo.Level, false );
		room.MatchId = Guid.NewGuid().ToString( "N" );
		room.MatchType = gameType;
		Card[] deck = player.CurrentDeck.GetCards();
		List<Card> cards = new List<Card>( Array.ConvertAll( BattleRoom.LocalPlayerCardIndices ?? new int[0], index => deck[index] ) );
		cards.AddRange( Array.FindAll( deck, card => !cards.Contains( card ) ) );
		room.LocalPlayerBattleCards = new BattleCards( cards.ToArray() );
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

	/// <summary>
	/// The battle manager's current game, in the player's arena, with the AI's multipliers of
	/// command points and health for each side; the battle before it is shut down. Start is left
	/// to the caller.
	/// </summary>
	public BattleRoom CreateRoom( LocalAIDefinition ai, int playerLevel, bool replay )
	{
		BattleManager battles = Singleton<BattleManager>.Instance;
		if( battles.CurrentGame != null )
		{
			battles.CurrentGame.Shutdown();
		}
		Singleton<BattleEnvironmentManager>.Instance.SetArena( Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena, true );

		BattleCommandPoints.LocalPlayerCommandPointMutliplier = ai.PlayerCommandPointMultiplier;
		BattleCommandPoints.EnemyPlayerCommandPointMutliplier = ai.AICommandPointMultiplier;
		BattleRoom room = new BattleRoom( ServerAPI_Time.Now, 0, playerLevel, ai.PlayerLevel );
		room.HealthMultipliers = new[] { ai.PlayerHealthScaleMultiplier, ai.AIHealthScaleMultiplier };
		room.Replay = replay;
		battles.CurrentGame = room;
		return room;
	}
}
