/*
 * Binds the tools' player search to the UI mappings, reading and writing the PlayerSearchTool
 * singleton on every call. Alias text goes straight into the search parameters, but the typed
 * player id is kept here until SearchById hands it over. Setting a rating bound filters the
 * current results again at once, while the account type only takes effect on the next search.
 * Select copies the chosen result's id to GUIToolManager and passes the player to
 * GUIPlayerInfoManager, so SelectedIndex must be set before Select runs.
 */
using System.Linq;

/// <summary>
/// The tools' player search: the alias and account type, or the player id, searched for; the
/// rating range that the results are filtered to; the results, each marked when online; and the
/// result selected: the viewed player, whose id the processes then work on.
/// </summary>
public class GUIPlayerSearchTool : UIMappings
{
	public static GUIPlayerSearchTool Instance = new GUIPlayerSearchTool();

	/// <summary>
	/// Only SearchById reads this id; it starts empty.
	/// </summary>
	private string _playerId = string.Empty;
	/// <summary>
	/// The index is not reset when the results change, which is why Select checks its range each
	/// time.
	/// </summary>
	private int _selectedIndex;

	private enum Labels
	{
		Alias,
		PlayerId,
		Results
	}

	private enum Values
	{
		AccountType,
		MinRating,
		MaxRating,
		SelectedIndex
	}

	private enum States
	{
		Searching
	}

	private enum Function
	{
		SearchByAlias,
		SearchById,
		Select
	}

	public GUIPlayerSearchTool()
	{
		AddLabels( typeof( Labels ), GetLabel, SetLabel );
		AddValues( typeof( Values ), GetValue, SetValue );
		// Picks entry 1 of the boolean table while a search is running and entry 0 otherwise.
		AddStates( typeof( States ), GetBooleanStateTable<States>(), state => BooleanStates[Search.SearchInProgress ? 1 : 0] );
		AddFunctions( typeof( Function ), ExecuteGUIPlayerSearchTool );
	}

	private static PlayerSearchTool Search
	{
		get { return Singleton<PlayerSearchTool>.Instance; }
	}

	private string GetLabel( int label )
	{
		switch( (Labels)label )
		{
			case Labels.Alias:
				return Search.SearchParameters.Alias;
			case Labels.PlayerId:
				return _playerId;
			default:
				PlayerOnlineIndicator online = Search.OnlineIndicator;
				// Each result gets a line with its id, display name and rating, plus " online"
				// when the indicator lists that id; with no results the label is empty.
				return string.Join( "\n", Enumerable.Range( 0, Search.GetNumResults() ).Select( i => Search.GetResult( i ) ).Select( player =>
					player.Id + " " + player.PlayerInfo.DisplayName + " " + player.PlayerRating.RatingValue + ( online.OnlinePlayerIds.Contains( player.Id ) ? " online" : string.Empty ) ) );
		}
	}

	private void SetLabel( int label, string text )
	{
		if( (Labels)label == Labels.Alias )
		{
			Search.SearchParameters.Alias = text;
		}
		else
		{
			_playerId = text;
		}
	}

	private float GetValue( int value )
	{
		switch( (Values)value )
		{
			case Values.AccountType:
				return Search.SearchParameters.AccoutType;
			case Values.MinRating:
				return Search.SearchParameters.MinRating;
			case Values.MaxRating:
				return Search.SearchParameters.MaxRating;
			default:
				return _selectedIndex;
		}
	}

	/// <summary>
	/// Incoming floats are truncated to whole numbers, so 1499.9 is stored as 1499.
	/// </summary>
	private void SetValue( int value, float set )
	{
		switch( (Values)value )
		{
			case Values.AccountType:
				Search.SearchParameters.AccoutType = (int)set;
				break;
			case Values.MinRating:
				Search.SearchParameters.MinRating = (int)set;
				Search.ReapplyFilters();
				break;
			case Values.MaxRating:
				Search.SearchParameters.MaxRating = (int)set;
				Search.ReapplyFilters();
				break;
			default:
				_selectedIndex = (int)set;
				break;
		}
	}

	private void ExecuteGUIPlayerSearchTool( int function )
	{
		switch( (Function)function )
		{
			case Function.SearchByAlias:
				Search.BeginSearch();
				break;
			case Function.SearchById:
				Search.BeginSearch( _playerId );
				break;
			case Function.Select:
				// An index outside the results, such as 3 with three results, does nothing.
				if( _selectedIndex >= 0 && _selectedIndex < Search.GetNumResults() )
				{
					GUIToolManager.Instance.PlayerId = Search.GetResult( _selectedIndex ).Id;
					GUIPlayerInfoManager.Instance.SetViewedPlayer( Search.GetResult( _selectedIndex ) );
				}
				break;
		}
	}
}
