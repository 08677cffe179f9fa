/// <summary>
/// A player's supplies and premium on their panel.
/// </summary>
public class GUIPlayerCurrency : UIMappings
{
	private Player _player;

	private enum Labels
	{
		Supplies,
		Premium
	}

	public GUIPlayerCurrency()
	{
		AddLabels( typeof( Labels ), label => _player == null ? string.Empty : GUIString.CommaDelimit( (Labels)label == Labels.Supplies ? _player.Currency.Supplies : _player.Currency.Premium ) );
	}

	public void SetPlayer( Player player )
	{
		_player = player;
	}
}
