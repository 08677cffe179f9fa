/*
 * Runs an entity's secondary weapon. It counts down a setup delay and a cooldown, and turns the
 * secondary turret, or the body when firing at a point, toward the aim. It fires when both timers
 * have expired and the aim lies within the fire cone. Firing schedules SpawnProjectile after the
 * spawn delay, and that schedules the secondary damage impact after the travel time. The primary
 * Shooter can drive this class through UpdateFiringTimers and FireAtTarget.
 */
using System;
using System.Collections.Generic;


public class SecondaryShooter : EntityPlugin<SecondaryShooterDefinition>
{
	/// <summary>
	/// Stops SetupFiring from restarting the setup delay on repeated calls until movement clears
	/// the flag.
	/// </summary>
	private bool _isSetup = false;
	
	private FixedFloat _timeTillSetup = FixedFloat.Zero;
	private FixedFloat _timeTillNextShot = FixedFloat.Zero;
	/// <summary>
	/// Running sum of the Modifier values in _modifiers, kept in step by AddModifier and
	/// RemoveModifier.
	/// </summary>
	private FixedFloat _modifier = FixedFloat.Zero;
	
	private LoopingSoundController _loopFiringController = null;
	
	struct Modifiers
	{
		public Entity Source;
		public FixedFloat Modifier;
	}
	
	private List<Modifiers> _modifiers = null;
	
	public void SetupFiring()
	{
		if ( !_isSetup )
		{
			_isSetup = true;
			
			_timeTillSetup = Definition.SetupTime;
		}
	}
	
	/// <summary>
	/// Moving cancels setup, so the next SetupFiring restarts the full delay. The cooldown keeps
	/// running while moving, but the setup timer does not, and any firing loop is stopped.
	/// </summary>
	public void UpdateMovingTowardsTarget( FixedFloat elapsedTime )
	{
		_isSetup = false;
		
		if ( _timeTillNextShot > FixedFloat.Zero )
		{
			_timeTillNextShot -= elapsedTime;
		}
		
		if(_loopFiringController != null)
		{
			_loopFiringController.Stop();
			_loopFiringController.Update();
		}
	}
	
	public void ForceFirePlay()
	{
		if(_loopFiringController == null && Definition.LoopFiringSound != null)
		{
			_loopFiringController = new LoopingSoundController(Definition.LoopFiringSound);
		}
		
		if(_loopFiringController != null)
		{
			_loopFiringController.EnableForcePlay(true);
		}
	}
	
	public void StopSound()
	{
		if(_loopFiringController != null)
		{
			_loopFiringController.EnableForcePlay(false);
			_loopFiringController.Stop();
			_loopFiringController.Update();
		}
	}
	
	/// <summary>
	/// Advances both timers as the firing methods do, but without aiming or firing, and reports
	/// whether a shot is allowed. The caller must then call FireAtTarget, which resets the
	/// cooldown.
	/// </summary>
	public bool UpdateFiringTimers( FixedFloat elapsedTime )
	{
		bool canFire = false;

		if ( _timeTillSetup > FixedFloat.Zero )
		{
			_timeTillSetup -= elapsedTime;
		}
		
		if ( _timeTillNextShot > FixedFloat.Zero )
		{
			_timeTillNextShot -= elapsedTime;
		}
		
		if( ( _timeTillSetup <= FixedFloat.Zero ) && ( _timeTillNextShot <= FixedFloat.Zero ) )
		{
			canFire = true;
		}
		
		return canFire;
	}
	
	public bool UpdateFiringAtTarget( FixedFloat elapsedTime, Entity target )
	{
		bool hasFired = false;
		
		if ( _timeTillSetup > FixedFloat.Zero )
		{
			_timeTillSetup -= elapsedTime;
		}
		
		if ( _timeTillNextShot > FixedFloat.Zero )
		{
			_timeTillNextShot -= elapsedTime;
		}
		
		FixedFloat turnAngle = FixedFloat.Zero;
		FixedVector2 deltaPosition = target.Position2d - entity.Position2d;
		
		if( _entity.Model != null && _entity.Model.SecondaryTurretNode.HasNode )
		{
			_entity.Model.SecondaryTurretNode.TurnTowards( deltaPosition, elapsedTime, _entity.SecondaryShooter.Definition.TurretRotationSpeed, out turnAngle );
		}
		
		if( ( _timeTillSetup <= FixedFloat.Zero ) && ( _timeTillNextShot <= FixedFloat.Zero ) )
		{
			// A FireAngleCone of zero turns off the aim check. Without a secondary turret node,
			// turnAngle stays zero and always passes.
			if( ( Definition.FireAngleCone == FixedFloat.Zero ) || ( turnAngle <= Definition.FireAngleCone ) )
			{				
				if(_loopFiringController == null && Definition.LoopFiringSound != null)
				{
					_loopFiringController = new LoopingSoundController(Definition.LoopFiringSound);	
				}
				
				if(_loopFiringController != null)
				{
					_loopFiringController.PlayFromBattle(1f);	
				}
				
				hasFired = true;
				// FireAtTarget sets the cooldown itself, so it is not reset here.
				FireAtTarget( target );
			}
			else if(_loopFiringController != null)
			{
				_loopFiringController.Stop();
			}
		}
		
		if(_loopFiringController != null)
		{
			_loopFiringController.Update();
		}
		
		return hasFired;
	}
	
	public bool UpdateFiringAtPosition( FixedFloat elapsedTime, FixedVector3 position )
	{
		bool hasFired = false;
		
		if ( _timeTillSetup > FixedFloat.Zero )
		{
			_timeTillSetup -= elapsedTime;
		}
		
		if ( _timeTillNextShot > FixedFloat.Zero )
		{
			_timeTillNextShot -= elapsedTime;
		}
		
		FixedFloat turnAngle = FixedFloat.Zero;
		FixedVector2 deltaPosition = FixedVector2.FromVector3( position ) - entity.Position2d;
		
		if( _entity.Model != null && _entity.Model.SecondaryTurretNode.HasNode )
		{
			_entity.Model.SecondaryTurretNode.TurnTowards( deltaPosition, elapsedTime, _entity.SecondaryShooter.Definition.TurretRotationSpeed, out turnAngle );
		}
		else if( _entity.Movement != null )
		{
			_entity.Movement.TurnTowards( deltaPosition, elapsedTime, out turnAngle );
		}
		
		if( ( _timeTillSetup <= FixedFloat.Zero ) && ( _timeTillNextShot <= FixedFloat.Zero ) )
		{
			if( ( Definition.FireAngleCone == FixedFloat.Zero ) || ( turnAngle <= Definition.FireAngleCone ) )
			{
				hasFired = true;
				FireAtPosition( position );
				_timeTillNextShot = Definition.TimeBetweenAttacks - _modifier * Definition.TimeBetweenAttacks;
			}
		}
		
		return hasFired;
	}
	
	public void FireAtTarget( Entity target )
	{		
		if ( target != null )
		{
			if ( _entity.Camo != null )
			{
				_entity.Camo.IsCamoEnabled = false;
			}
			
			if( _entity.Model != null )
			{
				_entity.Model.AnimationState.SecondaryFire();
			}
			
			// Radius and Square count as area impacts, which lets the aim point sit farther from a
			// building's centre, toward the shooter.
			FixedVector3 impactPosition = GetImpactPosition( _entity.Position, target, _entity.SecondaryDamage.Definition.ImpactType == DamageDefinition.DamageImpactType.Radius || _entity.SecondaryDamage.Definition.ImpactType == DamageDefinition.DamageImpactType.Square );
			
			if( Definition.FireSound != null )
			{
				Definition.FireSound.PlayFromBattle();
			}
			
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.ProjectileSpawnDelay, SpawnProjectile, target, impactPosition );
		}
		
		// Cooldown is TimeBetweenAttacks times (1 - _modifier); for example, 2 with a modifier of
		// 0.25 gives 1.5. This runs even when target is null.
		_timeTillNextShot = Definition.TimeBetweenAttacks - _modifier * Definition.TimeBetweenAttacks;
	}
	
	public void FireAtPosition( FixedVector3 position )
	{
		if ( _entity.Camo != null )
		{
			_entity.Camo.IsCamoEnabled = false;
		}
		
		if( _entity.Model != null )
		{
			_entity.Model.AnimationState.SecondaryFire();
		}
		
		if( Definition.FireSound != null )
		{
			Definition.FireSound.PlayFromBattle();
		}
		
		GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.ProjectileSpawnDelay, SpawnProjectile, null, position );
	}
	
		
	/// <summary>
	/// A source holds at most one entry, so re-adding replaces its old value in the total instead
	/// of stacking.
	/// </summary>
	public void AddModifier( Entity source, FixedFloat modifier )
	{
		RemoveModifier( source );
		
		if ( _modifiers == null )
		{
			_modifiers = new List<Modifiers>();
		}
		
		Modifiers mods = new Modifiers();
		mods.Source = source;
		mods.Modifier = modifier;
		_modifier += modifier;
		
		_modifiers.Add( mods );
	}
	
	public override void OnShutdown ()
	{
		if(_loopFiringController != null)
		{
			_loopFiringController.Terminate();
			_loopFiringController = null;
		}
	}
	
	/// <summary>
	/// Walks backward so that RemoveAt does not shift entries not yet visited.
	/// </summary>
	public void RemoveModifier( Entity source )
	{
		if ( _modifiers != null )
		{
			for ( int i = _modifiers.Count - 1; i >= 0; i-- )
			{
				Modifiers mods = _modifiers[i];
				
				if ( mods.Source == source )
				{
					_modifier -= _modifiers[i].Modifier;
					_modifiers.RemoveAt( i );
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts a baseplate target's aim point from its centre toward the shooter, capped at half the
	/// usable width. For example, with size.x 4 and aoe set, the width is 3.5, so a level shooter
	/// 10 units away aims 1.75 from the centre, and one 1 unit away aims 0.5 out.
	/// </summary>
	public static FixedVector3 GetImpactPosition( FixedVector3 firePosition, Entity target, bool aoe )
	{
		FixedVector3 impactPosition = target.Position;
		if ( target.Baseplate != null )
		{
			FixedVector2 size = target.Baseplate.Region.Size;
			FixedFloat availability = aoe ? size.x - FixedFloat.Half : size.x - FixedFloat.One - FixedFloat.Half;
			FixedVector3 targetDirection = firePosition - impactPosition;
			if ( availability < FixedFloat.Zero )
			{
				availability = FixedFloat.Zero;
			}
			FixedFloat offset = FixedFloat.Abs( targetDirection.x ) > FixedFloat.Abs( targetDirection.z ) ? FixedFloat.Abs( targetDirection.x ) : FixedFloat.Abs( targetDirection.z );
			if( offset > availability * FixedFloat.Half )
			{
				offset = availability * FixedFloat.Half;
			}
			else
			{
				offset -= FixedFloat.Half;
			}
			targetDirection.Normalize();
			
			return impactPosition + ( targetDirection * offset );
		}
		
		return impactPosition;
	}
	
	/// <summary>
	/// Runs after ProjectileSpawnDelay. It does nothing once an entity with health has died;
	/// entities with no health definition always proceed.
	/// </summary>
	private void SpawnProjectile( object targetData, object impactPositionData, object unused, object unused2 )
	{
		if ( _entity.IsAlive || _entity.Definition.HealthDefinition == null )
		{
			Entity target = targetData as Entity;
			FixedVector3 impactPosition = (FixedVector3)impactPositionData;
			
			FixedFloat delay;
			
			FixedVector2 direction = FixedVector2.FromVector3( impactPosition - _entity.Position );
			
			if ( Definition.ProjectileSpeed != FixedFloat.Zero )
			{
				// Travel time is flat distance over speed; for example, 12 units at speed 6 gives
				// 2. Zero speed spawns no projectile, and the impact is immediate.
				delay = direction.magnitude / Definition.ProjectileSpeed;
				if(_entity.SecondaryDamage.Definition.ImpactType == DamageDefinition.DamageImpactType.Single && target != null)
				{
					FixedVector3 velocity = FixedVector3.yAxis;
					Singleton<ProjectileManager>.Instance.SpawnProjectile( _definition.Projectile, _entity.Model.GetSecondaryFireNode(), target.WorldPosition, velocity, delay );
				}
				else
				{
					Singleton<ProjectileManager>.Instance.SpawnProjectile( _definition.Projectile, _entity.Model.GetSecondaryFireNode(), impactPosition, delay );
				}
			}
			else
			{
				delay = FixedFloat.Zero;
			}
			
			FixedFloat angle = FixedVector2.AngleFromDirection( direction );
			if ( impactPosition == _entity.Position )
			{
				angle = _entity.Rotation;
			}
			
			// Cone impacts start at the shooter, but the angle above still points at the original
			// impact point.
			if(_entity.Definition.SecondaryDamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Cone)
			{
				impactPosition = _entity.Position;
			}
			
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( delay, _entity.SecondaryDamage.ImpactCallback, target, impactPosition, _entity.Side, angle );
		}
	}

}
