using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals the entity's damage where its shots land. A single impact hits only its target; an area
/// impact hits every enemy in the shape whose domain it reaches, measured to the enemy's edge.
/// Armour takes off its value less the attacker's armour penetration.
/// </summary>
public class Damage : EntityPlugin< DamageDefinition >
{
	public FixedFloat DamageMultiplier = FixedFloat.One;

	private RangeUtil _impactRing;

	public TimedEventCallback ImpactCallback
	{
		get { return OnImpact; }
	}

	private void OnImpact( object target, object position, object side, object angle )
	{
		Impact( target as Entity, (FixedVector3)position, (int)side, (FixedFloat)angle );
	}

	public void Impact( Entity target, FixedVector3 position, int side, FixedFloat angle )
	{
		ApplyImpact( _entity, target, position, side, angle, Definition.Damage * DamageMultiplier, Definition.ImpactType, Definition.ImpactScale,
			Definition.ImpactScale2, Definition.ImpactAngle, Definition.ImpactDomain, Definition.ArmourPenatration, Definition.ImpactPushBackDefinition,
			Definition.ImpactPushBackDuration );
		if( Definition.ImpactSound != null )
		{
			Definition.ImpactSound.PlayFromBattle();
		}
	}

	/// <summary>
	/// Shows the reach of the coming blast around the entity.
	/// </summary>
	public void SetupDamageImpactRing()
	{
		RangeUtil.LoadResources();
		_impactRing = new RangeUtil();
		_impactRing.AttachDeathRangeRing( _entity.GameObject.transform, FixedVector2.Zero, Definition.ImpactScale );
	}

	public override void OnShutdown()
	{
		if( _impactRing != null )
		{
			_impactRing.Clear();
		}
	}

	public static void ApplyImpact( Entity source, Entity target, FixedVector3 position, int side, FixedFloat angle, FixedFloat damage,
		DamageDefinition.DamageImpactType impactType, FixedFloat scale, FixedFloat scale2, FixedFloat coneAngle, Domain domain,
		FixedFloat armourPenetration, EntityDefinition pushBackDefinition, FixedFloat pushBackDuration )
	{
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		FixedVector2 point = FixedVector2.FromVector3( position );

		List<Entity> victims = new List<Entity>();
		if( impactType == DamageDefinition.DamageImpactType.Single || impactType == DamageDefinition.DamageImpactType.Project )
		{
			if( target != null && target.IsAlive && target.Health != null )
			{
				victims.Add( target );
			}
		}
		else
		{
			foreach( Entity enemy in room.World.GetEnemies( side ) )
			{
				if( enemy.IsTargetable && ( enemy.Domain & domain ) != 0 && InsideImpact( point, enemy, impactType, scale, scale2, coneAngle, angle ) )
				{
					victims.Add( enemy );
				}
			}
		}

		foreach( Entity victim in victims )
		{
			FixedFloat armour = victim.Definition.ArmourDefinition == null ? FixedFloat.Zero : victim.Definition.ArmourDefinition.Armour;
			FixedFloat dealt = FixedFloat.Max( damage - FixedFloat.Max( armour - armourPenetration, FixedFloat.Zero ), FixedFloat.Zero );
			victim.Health.TakeDamage( dealt );
			Debug.Log( source + " hits " + victim + " for " + dealt + ", health " + victim.Health.CurrentHealth );
		}

		// The push-back region stands on the side that it pushes, for the given time.
		if( pushBackDefinition != null && pushBackDuration > FixedFloat.Zero )
		{
			Entity pushBack = room.World.SpawnEntity( pushBackDefinition, ( side + 1 ) % 2, 0, 1, position, angle );
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( pushBackDuration, ( a, b, c, d ) => pushBack.MarkedForDeath = true );
		}
	}

	/// <summary>
	/// Whether an impact of the type at the point, aimed along angle, reaches the entity.
	/// </summary>
	public static bool InsideImpact( FixedVector2 point, Entity enemy, DamageDefinition.DamageImpactType impactType, FixedFloat scale, FixedFloat scale2,
		FixedFloat coneAngle, FixedFloat angle )
	{
		FixedVector2 forward = FixedVector2.RotationVector( angle );
		FixedVector2 across = new FixedVector2( forward.y, -forward.x );
		switch( impactType )
		{
		case DamageDefinition.DamageImpactType.Radius:
			return ( ClosestPoint( enemy, point ) - point ).magnitude <= scale;
		case DamageDefinition.DamageImpactType.Square:
			FixedVector2 square = AxisAlignedDistanceToEntity( point, enemy, FixedVector2.xAxis, FixedVector2.yAxis );
			return square.x <= scale && square.y <= scale;
		case DamageDefinition.DamageImpactType.Rectangle:
		case DamageDefinition.DamageImpactType.Wave:
			FixedVector2 rectangle = AxisAlignedDistanceToEntity( point, enemy, across, forward );
			return rectangle.x <= scale && rectangle.y <= scale2;
		case DamageDefinition.DamageImpactType.Cone:
			FixedVector2 toEnemy = ClosestPoint( enemy, point ) - point;
			if( toEnemy.magnitude > scale )
			{
				return false;
			}
			if( toEnemy == FixedVector2.Zero )
			{
				return true;
			}
			FixedFloat offAxis = FixedFloat.Abs( Movement.WrapAngle( FixedVector2.AngleFromDirection( toEnemy ) - angle ) );
			return offAxis <= coneAngle;
		default:
			return false;
		}
	}

	private static FixedVector2 ClosestPoint( Entity entity, FixedVector2 point )
	{
		if( entity.Baseplate != null )
		{
			return entity.Baseplate.ClosestPoint( point );
		}
		if( entity.ExclusionRegion != null )
		{
			return entity.ExclusionRegion.ClosestPoint( point );
		}
		return entity.Position2d;
	}

	/// <summary>
	/// How far the entity's nearest edge is from the point along each of the two axes.
	/// </summary>
	public static FixedVector2 AxisAlignedDistanceToEntity( FixedVector2 point, Entity entity, FixedVector2 xAxis, FixedVector2 yAxis )
	{
		FixedVector2 delta = ClosestPoint( entity, point ) - point;
		return new FixedVector2( FixedFloat.Abs( FixedVector2.Dot( delta, xAxis ) ), FixedFloat.Abs( FixedVector2.Dot( delta, yAxis ) ) );
	}
}
