/// <summary>
/// The battle screen of the front end: Battle starts a ranked battle; the opponent of the battle
/// and the result of the last one show.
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
		Battle
	}

	public GUIMatchMaking()
	{
		AddLabels( typeof( Labels ), label => (Labels)label == Labels.Result ? GameState.Instance<GameState_Battle>().Result : ( LocalAI.Opponent != null ? LocalAI.Opponent.DisplayName : string.Empty ) );
		AddFunctions( typeof( Function ), function =>
		{
			GameState.Switch<GameState_MatchMaking>();
			Singleton<MatchMakingManager>.Instance.JoinGame( null, BattleRoom.GameType.SinglePlayerRanked );
		} );
	}
}
