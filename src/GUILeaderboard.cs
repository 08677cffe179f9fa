using System.Linq;

/// <summary>
/// The leaderboards screen: the players and the clans with the highest ratings, everywhere and at
/// the player's location, a line each with the rank, name and rating. Each list is searched again
/// on request, at most once in the refresh interval.
/// </summary>
public class GUILeaderboard : UIMappings
{
	public static GUILeaderboard Instance = new GUILeaderboard();

	private enum Labels
	{
		GlobalPlayers,
		LocalPlayers,
		GlobalClans,
		LocalClans
	}

	private enum Function
	{
		RefreshGlobalPlayers,
		RefreshLocalPlayers,
		RefreshGlobalClans,
		RefreshLocalClans
	}

	public GUILeaderboard()
	{
		AddLabels( typeof( Labels ), GetLabel );
		AddFunctions( typeof( Function ), ExecuteGUILeaderboard );
	}

	private static string Players( PlayerLeaderboard board )
	{
		return string.Join( "\n", Enumerable.Range( 0, board.GetNumResults() ).Select( i => ( i + 1 ) + ". " + board.GetResult( i ).PlayerInfo.DisplayName + " " + board.GetResult( i ).PlayerRating.RatingValue ) );
	}

	private static string Clans( ClanLeaderboard board )
	{
		return string.Join( "\n", Enumerable.Range( 0, board.GetNumResults() ).Select( i => ( i + 1 ) + ". " + board.GetResult( i ).Information.Name + " " + board.GetResult( i ).Rating.Rating ) );
	}

	private string GetLabel( int label )
	{
		Leaderboard boards = Singleton<Leaderboard>.Instance;
		switch( (Labels)label )
		{
			case Labels.GlobalPlayers:
				return Players( boards.GlobalPlayerLeaderboard );
			case Labels.LocalPlayers:
				return Players( boards.LocalPlayerLeaderboard );
			case Labels.GlobalClans:
				return Clans( boards.GlobalClanLeaderboard );
			default:
				return Clans( boards.LocalClanLeaderboard );
		}
	}

	private void ExecuteGUILeaderboard( int function )
	{
		Leaderboard boards = Singleton<Leaderboard>.Instance;
		string location = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.LocationId;
		switch( (Function)function )
		{
			case Function.RefreshGlobalPlayers:
				boards.GlobalPlayerLeaderboard.Refresh();
				break;
			case Function.RefreshLocalPlayers:
				boards.LocalPlayerLeaderboard.RefreshLocation( location );
				break;
			case Function.RefreshGlobalClans:
				boards.GlobalClanLeaderboard.Refresh();
				break;
			case Function.RefreshLocalClans:
				boards.LocalClanLeaderboard.RefreshLocation( location );
				break;
		}
	}
}
