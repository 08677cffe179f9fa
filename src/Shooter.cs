/*
 * Runs an entity's primary weapon. It counts down a setup delay and a cooldown, turns its turret
 * or whole body toward the aim, and fires once both timers have run out and the aim is within the
 * fire cone. Firing schedules SpawnProjectile after the spawn delay, which schedules the damage
 * impact after the travel time. When secondary targeting is linked to primary fire, this class
 * also advances the SecondaryShooter's timers and lets it take a shot in place of the primary.
 */
using System;
using System.Collections.Generic;


public class Shooter : EntityPlugin<ShooterDefinition>
{
	/// <summary>
	/// Set by SetupFiring and cleared by UpdateMovingTowardsTarget, so the setup delay starts once
	/// per stop and not on every call.
	/// </summary>
	private bool _isSetup = false;
	
	private FixedFloat _timeTillSetup = FixedFloat.Zero;
	private FixedFloat _timeTillNextShot = FixedFloat.Zero;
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
		
		// Keeps a linked secondary weapon in step, so it also loses its setup and stops its loop
		// while moving.
		if ( _entity.SecondaryTargeting != null && _entity.SecondaryTargeting.Definition.LinkedToPrimaryFire && _entity.SecondaryShooter != null )
		{
			_entity.SecondaryShooter.UpdateMovingTowardsTarget( elapsedTime );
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
		
		bool canSecondaryFire = false;
		if ( _entity.SecondaryTargeting != null && _entity.SecondaryTargeting.Definition.LinkedToPrimaryFire && _entity.SecondaryShooter != null )
		{
			// The secondary timers are ticked every frame, but their readiness matters only if the
			// primary actually fires below.
			canSecondaryFire = _entity.SecondaryShooter.UpdateFiringTimers( elapsedTime );
			
		}
		
		FixedFloat turnAngle = FixedFloat.Zero;
		FixedVector2 deltaPosition = target.Position2d - entity.Position2d;
		
		if( _entity.Model != null && _entity.Model.TurretNode.HasNode )
		{
			_entity.Model.TurretNode.TurnTowards( deltaPosition, elapsedTime, _entity.Shooter.Definition.TurretRotationSpeed, out turnAngle );
		}
		else if( _entity.Movement != null )
		{
			// Without a turret node the entity turns its whole body. With neither a turret nor
			// movement, turnAngle stays zero and passes any cone.
			_entity.Movement.TurnTowards( deltaPosition, elapsedTime, out turnAngle );
		}
		
		if( ( _timeTillSetup <= FixedFloat.Zero ) && ( _timeTillNextShot <= FixedFloat.Zero ) )
		{
			if( ( Definition.FireAngleCone == FixedFloat.Zero ) || ( turnAngle <= Definition.FireAngleCone ) )
			{				
				//if sound doesn't exsit - make one
				if(_loopFiringController == null && Definition.LoopFiringSound != null)
				{
					_loopFiringController = new LoopingSoundController(Definition.LoopFiringSound);	
				}
				
				if(_loopFiringController != null)
				{
					_loopFiringController.PlayFromBattle(1f);	
				}
				
				hasFired = true;
				
				//Handle the secondary shot fire if linked to primary
				if( canSecondaryFire )
				{
					_entity.SecondaryShooter.FireAtTarget( target );
				}
				else
				{
					FireAtTarget( target );
				}
				
				// Cooldown is TimeBetweenAttacks times (1 - _modifier); for example, 2 with
				// modifiers totalling 0.25 gives 1.5.
				_timeTillNextShot = Definition.TimeBetweenAttacks - _modifier * Definition.TimeBetweenAttacks;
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
		
		if( _entity.Model != null && _entity.Model.TurretNode.HasNode )
		{
			_entity.Model.TurretNode.TurnTowards( deltaPosition, elapsedTime, _entity.Shooter.Definition.TurretRotationSpeed, out turnAngle );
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
				_entity.Model.AnimationState.Fire( true );
			}
			
			// Radius and Square count as area impacts, which lets the aim point sit farther from a
			// building's centre, toward the shooter.
			FixedVector3 impactPosition = GetImpactPosition( _entity.Position, target, _entity.Damage.Definition.ImpactType == DamageDefinition.DamageImpactType.Radius || _entity.Damage.Definition.ImpactType == DamageDefinition.DamageImpactType.Square  );
			
			if( Definition.FireSound != null )
			{
				Definition.FireSound.PlayFromBattle();
			}
			
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.ProjectileSpawnDelay, SpawnProjectile, target, impactPosition );
		}
	}
	
	public void FireAtPosition( FixedVector3 position )
	{
		if ( _entity.Camo != null )
		{
			_entity.Camo.IsCamoEnabled = false;
		}
		
		if( _entity.Model != null )
		{
			// Wave impacts play the non-primary fire animation; every other impact type plays the
			// primary one.
			bool isPrimary = !(_entity.Definition.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Wave);
			_entity.Model.AnimationState.Fire( isPrimary );
		}
		
		if( Definition.FireSound != null )
		{
			Definition.FireSound.PlayFromBattle();
		}
		
		GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.ProjectileSpawnDelay, SpawnProjectile, null, position );
	}
	
	public void AddModifier( Entity source, FixedFloat modifier )
	{
		// Each source keeps at most one entry; re-adding replaces its old value in the total.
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
	
	public void RemoveModifier( Entity source )
	{
		if ( _modifiers != null )
		{
			// Backward iteration keeps the remaining indices valid across RemoveAt.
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
	/// Usable width is size.x minus 0.5 for area hits, or minus 1.5 otherwise, with a floor of
	/// zero. The offset is the larger of the x and z distances, capped at half the width, or
	/// reduced by 0.5 when it is not capped. For example, with size.x 4, a non-area shot from 10
	/// units away gives a width of 2.5 and an offset of 1.25 toward the shooter.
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
	
	private void SpawnProjectile( object targetData, object impactPositionData, object unused, object unused2 )
	{
		// Skipped if the entity died during the spawn delay; entities with no health definition
		// always spawn.
		if ( _entity.IsAlive || _entity.Definition.HealthDefinition == null )
		{
			Entity target = targetData as Entity;
			FixedVector3 impactPosition = (FixedVector3)impactPositionData;
			
			FixedFloat delay;
			
			FixedVector2 direction = FixedVector2.FromVector3( impactPosition - _entity.Position );
			
			if ( Definition.ProjectileSpeed != FixedFloat.Zero )
			{
				// For example, 12 units at speed 6 delays the impact by 2. Zero speed spawns no
				// projectile, and the impact is immediate.
				delay = direction.magnitude / Definition.ProjectileSpeed;
				if(_entity.Damage.Definition.ImpactType == DamageDefinition.DamageImpactType.Single && target != null)
				{
					// Single-target shots fly to the target's world position; all others fly to
					// the fixed impact point.
					FixedVector3 velocity = FixedVector3.yAxis;
					Singleton<ProjectileManager>.Instance.SpawnProjectile( _definition.Projectile, _entity.Model.GetFireNode(), target.WorldPosition, velocity, delay );
				}
				else
				{
					Singleton<ProjectileManager>.Instance.SpawnProjectile( _definition.Projectile, _entity.Model.GetFireNode(), impactPosition, delay );
				}
			}
			else
			{
				delay = FixedFloat.Zero;
			}
			
			FixedFloat angle = FixedVector2.AngleFromDirection( direction );
			// Firing at its own position gives no direction, so the entity's rotation supplies the
			// angle.
			if ( impactPosition == _entity.Position )
			{
				angle = _entity.Rotation;
			}
			
			// Cone damage starts at the shooter but keeps the angle toward the original impact
			// point.
			if(_entity.Definition.DamageDefinition.ImpactType == DamageDefinition.DamageImpactType.Cone)
			{
				impactPosition = _entity.Position;
			}
			
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( delay, _entity.Damage.ImpactCallback, target, impactPosition, _entity.Side, angle );
		}
	}

}
