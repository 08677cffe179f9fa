using System.Collections.Generic;

/// <summary>
/// Picks what the unit attacks: the nearest targetable enemy of the preferred kind between the
/// weapon's RangeMin and AgroRange, else the nearest standing enemy tower. An entity without a
/// weapon picks nothing. Air and sea support are never picked.
/// </summary>
public class Targeting : EntityPlugin< TargetingDefinition >
{
	public Entity Target;

	public void UpdateTargetting()
	{
		Target = null;
		if( _entity.Shooter == null )
		{
			return;
		}

		List<Entity> enemies = Singleton<BattleManager>.Instance.CurrentGame.World.GetEnemies( _entity.Side );
		FixedFloat targetDistance = FixedFloat.Zero;
		foreach( Entity enemy in enemies )
		{
			if( CanTarget( enemy ) && ( Definition.PreferedTarget != TargetingDefinition.TargetType.Buildings || enemy.Baseplate != null ) )
			{
				FixedFloat distance = DistanceBetweenEntities( _entity, enemy );
				if( distance <= Definition.AgroRange && distance >= _entity.Shooter.Definition.RangeMin && ( Target == null || distance < targetDistance ) )
				{
					Target = enemy;
					targetDistance = distance;
				}
			}
		}

		if( Target == null )
		{
			foreach( Entity enemy in enemies )
			{
				if( enemy.Definition.TowerDefinition != null && CanTarget( enemy ) )
				{
					FixedFloat distance = DistanceBetweenEntities( _entity, enemy );
					if( Target == null || distance < targetDistance )
					{
						Target = enemy;
						targetDistance = distance;
					}
				}
			}
		}
	}

	private bool CanTarget( Entity enemy )
	{
		return enemy.IsTargetable && !enemy.HasCamo && !enemy.Targeting.Definition.UntargetableUnit &&
			enemy.CardType != CardType.AirSupport && enemy.CardType != CardType.SeaSupport &&
			( _entity.Damage == null || ( enemy.Domain & _entity.Damage.Definition.ImpactDomain ) != 0 );
	}

	public FixedFloat DistanceFromTarget
	{
		get { return Target == null ? FixedFloat.Zero : DistanceBetweenEntities( _entity, Target ); }
	}

	public bool TargetTypeValid( TargetingDefinition.TargetType targetType )
	{
		return Definition.PreferedTarget == TargetingDefinition.TargetType.All || Definition.PreferedTarget == targetType;
	}

	/// <summary>
	/// Whether a unit placed in the region would draw this unit's attack: it must be within
	/// AgroRange, and nearer than the current target.
	/// </summary>
	public bool IsBetterAgroTarget( FixedRect region )
	{
		FixedFloat distance = Target != null ? FixedFloat.Min( DistanceFromTarget, Definition.AgroRange ) : Definition.AgroRange;
		FixedVector2 position = _entity.Position2d;
		return ( position - region.GetClosestPoint( position ) ).magnitude < distance;
	}

	public static FixedFloat DistanceBetweenEntities( Entity a, Entity b )
	{
		return SecondaryTargeting.DistanceBetweenEntities( a, b );
	}
}
