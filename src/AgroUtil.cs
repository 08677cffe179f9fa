using System.Collections.Generic;

/// <summary>
/// While a card is being placed, marks the enemy units that would turn to attack it there: each
/// entry is an area, relative to the cursor, that the placed unit would fill.
/// </summary>
public static class AgroUtil
{
	private struct AgroEntry
	{
		public TargetingDefinition.TargetType TargetType;
		public FixedRect Area;
	}

	private static readonly List<AgroEntry> _entries = new List<AgroEntry>();

	public static void AddAgroEntry( TargetingDefinition.TargetType targetType, FixedRect area )
	{
		AgroEntry entry;
		entry.TargetType = targetType;
		entry.Area = area;
		_entries.Add( entry );
	}

	public static void UpdateAgroEntries( FixedVector2 position )
	{
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		foreach( Entity enemy in room.World.GetEnemies( room.LocalPlayerSide ) )
		{
			if( enemy.GUIDisplay == null )
			{
				continue;
			}
			bool agro = false;
			foreach( AgroEntry entry in _entries )
			{
				FixedRect area = entry.Area;
				area.Centre = area.Centre + position;
				agro |= enemy.Targeting != null && enemy.Shooter != null && enemy.Targeting.TargetTypeValid( entry.TargetType ) && enemy.Targeting.IsBetterAgroTarget( area );
				agro |= enemy.SecondaryTargeting != null && enemy.SecondaryTargeting.TargetTypeValid( entry.TargetType ) && enemy.SecondaryTargeting.IsBetterAgroTarget( area );
			}
			enemy.GUIDisplay.SpawningAgro = agro;
		}
	}

	public static void Clear()
	{
		_entries.Clear();
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		foreach( Entity enemy in room.World.GetEnemies( room.LocalPlayerSide ) )
		{
			if( enemy.GUIDisplay != null )
			{
				enemy.GUIDisplay.SpawningAgro = false;
			}
		}
	}
}
