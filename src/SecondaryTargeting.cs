/*
 * Picks the nearest enemy for an entity's secondary weapon. It chooses either among enemies with a
 * baseplate or among all enemies except air and sea support cards. Candidates must lie between the
 * primary shooter's minimum range and the agro range. Distance is measured to the nearest point of
 * a target's baseplate or exclusion region, and Target is cleared and recomputed on every
 * UpdateTargetting call.
 */
using System.Collections.Generic;


public class SecondaryTargeting : EntityPlugin<SecondaryTargetingDefinition>
{
	public Entity Target;
	
	private TargetingGizmo _gizmo = null;
	
	public override void OnInit()
	{
		base.OnInit();
		
		_gizmo = entity.GameObject.AddComponent<TargetingGizmo>();
	}
	
	public void UpdateTargetting()
	{
		Target = null;
		// Only Buildings and All are handled; any other preferred type leaves Target null.
		switch ( Definition.PreferedTarget )
		{
		case TargetingDefinition.TargetType.Buildings :
			Target = GetBuildingTarget();
		break;
		
		case TargetingDefinition.TargetType.All :
			Target = GetTargetInRange();
		break;
		}
	}
	
	public FixedFloat DistanceFromTarget
	{
		get
		{
			// Zero when there is no target.
			FixedFloat distance = FixedFloat.Zero;
			
			if ( Target != null )
			{
				distance = DistanceBetweenEntities( _entity, Target );
			}
			
			return distance;
		}
	}
	
	private Entity GetBuildingTarget()
	{
		BattleRoom battle = Singleton<BattleManager>.Instance.CurrentGame;
		List<Entity> entities = battle.World.GetEnemies( _entity.Side );
		
		Entity target = null;
		FixedFloat targetDistance = FixedFloat.Zero;
		
		// The minimum range comes from the entity's primary Shooter definition, or is zero without
		// one. The maximum is this definition's AgroRange.
		FixedFloat minRange = _entity.Shooter == null ? FixedFloat.Zero : _entity.Shooter.Definition.RangeMin;
		FixedFloat maxRange = Definition.AgroRange;
		
		for ( int i = 0; i < entities.Count; i++ )
		{
			Entity entity = entities[i];
			
			if ( entity.Baseplate != null && entity.IsTargetable && !entity.HasCamo && !entity.Targeting.Definition.UntargetableUnit)
			{
				FixedFloat distance = DistanceBetweenEntities( _entity, entity );
				
				if ( distance <= maxRange && distance >= minRange )
				{
					// Only a strictly closer candidate wins, so of two equally distant enemies,
					// the earlier one in the list is kept.
					if ( target == null || distance < targetDistance )
					{
						target = entity;
						targetDistance = distance;
					}
				}
			}
		}
		
		return target;
	}
	
	private Entity GetTargetInRange()
	{
		BattleRoom battle = Singleton<BattleManager>.Instance.CurrentGame;
		List<Entity> entities = battle.World.GetEnemies( _entity.Side );
		
		Entity target = null;
		FixedFloat targetDistance = FixedFloat.Zero;
		
		FixedFloat minRange = _entity.Shooter == null ? FixedFloat.Zero : _entity.Shooter.Definition.RangeMin;
		FixedFloat maxRange = Definition.AgroRange;
		
		for ( int i = 0; i < entities.Count; i++ )
		{
			Entity entity = entities[i];
			
			//Filter out entities depending on domain
			if(DomainMatches(entity) == false)
			{
				continue;
			}
			
			//need this for radius based weapons and line based weapons - need to make sure they don't just pick anything
			if (entity.IsTargetable && !entity.HasCamo && !entity.Targeting.Definition.UntargetableUnit)
			{
				FixedFloat distance = DistanceBetweenEntities( _entity, entity );
				
				if ( distance <= maxRange && distance >= minRange )
				{
					if ( target == null || distance < targetDistance )
					{
						target = entity;
						targetDistance = distance;
					}
				}
			}
		}
		
		return target;
	}
	
	public bool TargetTypeValid( TargetingDefinition.TargetType targetType )
	{
		return Definition.PreferedTarget == targetType;
	}
	
	/// <summary>
	/// True when the region's nearest point is strictly closer than the current target, or closer
	/// than AgroRange when there is no target. For example, a current target at 6 and a region 4
	/// away gives true.
	/// </summary>
	public bool IsBetterAgroTarget( FixedRect region )
	{
		FixedFloat distance = Definition.AgroRange;
		
		if ( Target != null )
		{
			distance = DistanceFromTarget;
		}
		
		FixedVector2 position = _entity.Position2d;
		
		FixedVector2 closestPoint = region.GetClosestPoint( position );
		FixedFloat contenderDistance = ( position - closestPoint ).magnitude;
		
		return contenderDistance < distance;
	}
	
	public static FixedFloat DistanceBetweenEntities( Entity a, Entity b )
	{
		FixedVector2 aPosition = a.Position2d;
		FixedVector2 bPosition = b.Position2d;
		// A baseplate takes precedence over an exclusion region; an entity with neither is
		// measured from its position.
		if ( b.Baseplate != null )
		{
			bPosition = b.Baseplate.ClosestPoint( aPosition );
		}
		else if ( b.ExclusionRegion != null )
		{
			bPosition = b.ExclusionRegion.ClosestPoint( aPosition );
		}
		
		return ( aPosition - bPosition ).magnitude;
	}
	
	private bool DomainMatches(Entity entity)
	{
		if(entity.CardType == CardType.AirSupport || entity.CardType == CardType.SeaSupport)
		{
			return false;
		}
		return true;
	}
}
