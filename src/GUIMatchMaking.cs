/// <summary>
/// The battle screen of the front end: Battle starts a ranked battle, Continue leaves the result
/// of one for the front end; the opponent of the battle and the result of the last one show.
/// </summary>
public class GUIMatchMaking : UIMappings
{
	public static GUIMatchMaking Instance = new GUIMatchMaking();

	private enum Labels
	{
		Opponent,
		Result
	}

	private enum Function
	{
		Battle,
		Continue
	}

	public GUIMatchMaking()
	{
		AddLabels( typeof( Labels ), label => (Labels)label == Labels.Result ? GameState.Instance<GameState_Battle>().Result : ( LocalAI.Opponent != null ? LocalAI.Opponent.DisplayName : string.Empty ) );
		AddFunctions( typeof( Function ), function =>
		{
			if( (Function)function == Function.Continue )
			{
				// Continue acts only once the battle's result shows.
				if( !GUIHelper.IsUIVisble( "BattleResult" ) )
				{
					return;
				}
				// The result's rating and XP count up to their new values as the screen closes.
				foreach( RewardAnimationManager.RewardType type in System.Enum.GetValues( typeof( RewardAnimationManager.RewardType ) ) )
				{
					Singleton<ValueTickerManager>.Instance.LaunchTicker( type );
				}
				GUIHelper.SetUIVisible( "BattleResult", false );
				GameState.Switch<GameState_FrontEnd>();
				return;
			}
			GameState.Switch<GameState_MatchMaking>();
			Singleton<MatchMakingManager>.Instance.JoinGame( null, BattleRoom.GameType.SinglePlayerRanked );
		} );
	}
}
