/// <summary>
/// The clan creation screen: the new clan's name, description, required rating and whether it is
/// invite-only (any other clan is open). Creating pays GameData_Clan's creation cost, then the
/// clan is created for the player.
/// </summary>
public class GUIClanCreation : UIMappings
{
	public static GUIClanCreation Instance = new GUIClanCreation();

	private string _name = string.Empty;
	private string _description = string.Empty;
	private int _requiredRating;
	private bool _inviteOnly;

	private enum Labels
	{
		Name,
		Description
	}

	private enum Values
	{
		RequiredRating,
		InviteOnly
	}

	private enum Function
	{
		Create
	}

	public GUIClanCreation()
	{
		AddLabels( typeof( Labels ), label => (Labels)label == Labels.Name ? _name : _description, ( label, text ) =>
		{
			if( (Labels)label == Labels.Name ) _name = text; else _description = text;
		} );
		AddValues( typeof( Values ), value => (Values)value == Values.RequiredRating ? _requiredRating : ( _inviteOnly ? 1 : 0 ), ( value, set ) =>
		{
			if( (Values)value == Values.RequiredRating ) _requiredRating = (int)set; else _inviteOnly = set != 0;
		} );
		AddFunctions( typeof( Function ), function => Create() );
	}

	/// <summary>
	/// A player in a clan already keeps it, and pays nothing.
	/// </summary>
	private void Create()
	{
		if( Singleton<PlayerManager>.Instance.DefaultPlayer.Clan == null )
		{
			GUIPlayerPurchase.Purchase( GameData<GameData_Clan>.Instance.CreateClanCostSupplies, GameData<GameData_Clan>.Instance.CreateClanCostPremium, CreateClanCallback, null );
		}
	}

	/// <summary>
	/// Purchase callback: the clan is created, led by the player.
	/// </summary>
	private void CreateClanCallback()
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		ServerAPI_Clan.CreateClan( player.Id, _name, _description, GUIClanCustomisationEditor.Instance.EditingCustomisation, _requiredRating, !_inviteOnly, _inviteOnly, player.PlayerRating.LocationId );
	}
}
