/// <summary>
/// A player's statistics on their panel.
/// </summary>
public class GUIPlayerStats : UIMappings
{
	/// <summary>
	/// Set through SetPlayer; while it is null, every label is empty.
	/// </summary>
	private Player _player;

	private enum Labels
	{
		BattleCount,
		WinCount,
		ThreeStarCount,
		HighestRating,
		TotalDonations
	}

	public GUIPlayerStats()
	{
		AddLabels( typeof( Labels ), GetLabel );
	}

	public void SetPlayer( Player player )
	{
		_player = player;
	}

	/// <summary>
	/// The stats are read on every call, so a new SetPlayer shows at once. Each count is
	/// comma-separated, so 1500 shows as "1,500".
	/// </summary>
	private string GetLabel( int label )
	{
		if( _player == null )
		{
			return string.Empty;
		}
		PlayerStats stats = _player.PlayerStats;
		switch( (Labels)label )
		{
			case Labels.BattleCount:
				return GUIString.CommaDelimit( stats.BattleCount );
			case Labels.WinCount:
				return GUIString.CommaDelimit( stats.WinCount );
			case Labels.ThreeStarCount:
				return GUIString.CommaDelimit( stats.ThreeStarCount );
			case Labels.HighestRating:
				return GUIString.CommaDelimit( stats.HighestRating );
			default:
				return GUIString.CommaDelimit( stats.TotalDonations );
		}
	}
}
