/// <summary>
/// One stat line of a card's information: its name, its value at the level shown and, when the
/// card can be upgraded and the stat grows, its value at the next level.
/// </summary>
public class GUICardStat : UIMappings
{
	private readonly CardStatDisplay.DisplayedStat _stat;
	private readonly EntityDefinition _card;
	private readonly int _level;
	private readonly bool _showIncrease;

	private enum Labels
	{
		Name,
		Value,
		NextValue
	}

	public GUICardStat( CardStatDisplay.DisplayedStat stat, EntityDefinition card, int level, bool showIncrease )
	{
		_stat = stat;
		_card = card;
		_level = level;
		_showIncrease = showIncrease;
		AddLabels( typeof( Labels ), GetLabel );
	}

	private string GetLabel( int label )
	{
		switch( (Labels)label )
		{
		case Labels.Name:
			return _stat.Type.ToString();
		case Labels.Value:
			return CardStat.GetValue( _stat.Type, _card, _level );
		default:
			return _showIncrease && CardStat.CanHaveStatIncrease( _stat.Type ) ? CardStat.GetValue( _stat.Type, _card, _level + 1 ) : string.Empty;
		}
	}
}
