/*
 * Keeps a static list of impact shapes, each offset from the cursor. UpdateImpactEntries marks
 * each enemy of the local side as targeted if any shape covers it. Clear empties the list and
 * unmarks those enemies. Entries build up until Clear is called.
 */
using System.Collections.Generic;

/// <summary>
/// While a strike is being placed, marks the enemies that its impacts would hit there: each
/// entry is an impact, relative to the cursor.
/// </summary>
public static class ImpactUtil
{
	private struct ImpactEntry
	{
		public DamageDefinition.DamageImpactType ImpactType;
		public FixedVector2 Offset;
		public FixedFloat Scale;
		public FixedFloat Scale2;
	}

	private static readonly List<ImpactEntry> _entries = new List<ImpactEntry>();

	public static void AddImpactEntry( DamageDefinition.DamageImpactType impactType, FixedVector2 offset, FixedFloat scale, float scale2 )
	{
		ImpactEntry entry;
		entry.ImpactType = impactType;
		entry.Offset = offset;
		entry.Scale = scale;
		entry.Scale2 = FixedFloat.FromFloat( scale2 );
		_entries.Add( entry );
	}

	public static void UpdateImpactEntries( FixedVector2 position )
	{
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		// The local side's arena rotation, converted from degrees to radians, orients every impact
		// shape.
		FixedFloat facing = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetRotation( room.LocalPlayerSide ) * FixedFloat.Deg2Rad;
		foreach( Entity enemy in room.World.GetEnemies( room.LocalPlayerSide ) )
		{
			bool hit = false;
			foreach( ImpactEntry entry in _entries )
			{
				// The results are ORed across all entries, and an enemy that is not targetable is
				// never marked. With no entries, every enemy is unmarked.
				hit |= enemy.IsTargetable && Damage.InsideImpact( position + entry.Offset, enemy, entry.ImpactType, entry.Scale, entry.Scale2, FixedFloat.Zero, facing );
			}
			if( enemy.Model != null )
			{
				enemy.Model.AnimationState.SetTargeted( hit );
			}
		}
	}

	public static void Clear()
	{
		_entries.Clear();
		// Clear reads the current game, so a battle room must exist when it is called.
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		foreach( Entity enemy in room.World.GetEnemies( room.LocalPlayerSide ) )
		{
			if( enemy.Model != null )
			{
				enemy.Model.AnimationState.SetTargeted( false );
			}
		}
	}
}
