using System.Globalization;

/// <summary>
/// The stats that a card's information shows, and their values for a card at a level. Only
/// health grows with the level.
/// </summary>
public static class CardStat
{
	public enum StatType
	{
		Health,
		Damage,
		Range,
		Speed,
		AttackSpeed,
		Count,
		Cost
	}

	public static bool CanHaveStatIncrease( StatType type )
	{
		return type == StatType.Health;
	}

	/// <summary>
	/// Empty when the card has no such stat.
	/// </summary>
	public static string GetValue( StatType type, EntityDefinition card, int level )
	{
		FixedFloat value;
		switch( type )
		{
		case StatType.Health:
			if( card.HealthDefinition == null ) return string.Empty;
			value = card.HealthDefinition.Health + card.HealthDefinition.HealthPerLevel * FixedFloat.FromIntValue( System.Math.Max( level - 1, 0 ) );
			break;
		case StatType.Damage:
			if( card.DamageDefinition == null ) return string.Empty;
			value = card.DamageDefinition.Damage;
			break;
		case StatType.Range:
			if( card.ShooterDefinition == null ) return string.Empty;
			value = card.ShooterDefinition.Range;
			break;
		case StatType.Speed:
			if( card.MovementDefinition == null ) return string.Empty;
			value = card.MovementDefinition.Speed;
			break;
		case StatType.AttackSpeed:
			if( card.ShooterDefinition == null ) return string.Empty;
			value = card.ShooterDefinition.TimeBetweenAttacks;
			break;
		case StatType.Count:
			return System.Math.Max( card.DeployDefinition.DeployCount, 1 ).ToString( CultureInfo.InvariantCulture );
		default:
			return card.CostDefinition.Cost.ToString( CultureInfo.InvariantCulture );
		}
		return value.ToString();
	}
}
