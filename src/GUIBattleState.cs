/// <summary>
/// The battle screen's state: the battle's outcome for the local player (InProgress,
/// LocalPlayerWins, EnemyWins or Draw), the time left, and whether each side's cards show.
/// </summary>
public class GUIBattleState : UIMappings
{
	public static bool HidePlayerCards;
	public static bool HideEnemyCards;

	private enum States
	{
		BattleState,
		PlayerCards,
		EnemyCards
	}

	private enum Labels
	{
		TimeLeft
	}

	public GUIBattleState()
	{
		AddStates( typeof( States ), new string[][] { new string[] { "InProgress", "LocalPlayerWins", "EnemyWins", "Draw" }, BooleanStates, BooleanStates }, GetState );
		AddLabels( typeof( Labels ), label => GUIString.GetFormattedTime( (int)Singleton<BattleManager>.Instance.CurrentGame.BattleState.TimeLeft ) );
	}

	private string GetState( int state )
	{
		switch( (States)state )
		{
			case States.BattleState:
				BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
				if( room == null || !room.BattleState.Ended )
				{
					return "InProgress";
				}
				return room.BattleState.Winner == -1 ? "Draw" : ( room.BattleState.Winner == room.LocalPlayerSide ? "LocalPlayerWins" : "EnemyWins" );
			case States.PlayerCards:
				return BooleanStates[HidePlayerCards ? 0 : 1];
			default:
				return BooleanStates[HideEnemyCards ? 0 : 1];
		}
	}
}
