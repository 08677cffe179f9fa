/// <summary>
/// The clan search screen: the name searched for, a search by name or for clans with space, and
/// the clans found, each shown as on a panel; Apply asks to join the result selected.
/// </summary>
public class GUIClanSearch : UIMappings
{
	public static GUIClanSearch Instance;

	private string _name = string.Empty;
	private int _selected;

	private enum Labels
	{
		Name
	}

	private enum Values
	{
		SelectedIndex
	}

	private enum States
	{
		Searching
	}

	private enum Lists
	{
		Results
	}

	private enum Function
	{
		SearchByName,
		SearchWithSpace,
		Apply
	}

	public GUIClanSearch()
	{
		AddLabels( typeof( Labels ), label => _name, ( label, text ) => _name = text );
		AddValues( typeof( Values ), value => _selected, ( value, index ) => _selected = (int)index );
		AddStates( typeof( States ), GetBooleanStateTable<States>(), state => BooleanStates[ClanSearch.Instance.Searching ? 1 : 0] );
		AddValues( typeof( Lists ), list => ClanSearch.Instance.Results.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < ClanSearch.Instance.Results.Count ? new GUIClan { ClanObject = ClanSearch.Instance.Results[index] } : null );
		AddFunctions( typeof( Function ), function =>
		{
			switch( (Function)function )
			{
				case Function.SearchByName:
					ClanSearch.Instance.SearchByName( _name );
					break;
				case Function.SearchWithSpace:
					ClanSearch.Instance.SearchWithSpace();
					break;
				default:
					if( _selected >= 0 && _selected < ClanSearch.Instance.Results.Count )
					{
						ClanSearch.Instance.Results[_selected].Management.Apply( Singleton<PlayerManager>.Instance.DefaultPlayer.Id );
					}
					break;
			}
		} );
	}
}
