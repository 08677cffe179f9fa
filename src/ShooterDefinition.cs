/*
 * Primary weapon settings read by Shooter. Shooter sets its cooldown from TimeBetweenAttacks and
 * treats a zero FireAngleCone as no aim limit.
 */
using System;


public class ShooterDefinition : EntityPluginDefinition<ShooterDefinition>
{
	public FixedFloat SetupTime;
	public FixedFloat TimeBetweenAttacks;
	public FixedFloat Range;
	public FixedFloat RangeMin;
	public FixedFloat ProjectileSpeed;
	public FixedFloat ProjectileSpawnDelay;
	public FixedFloat TurretRotationSpeed;
	public FixedFloat FireAngleCone;
	public int Projectile;
	public SoundDefinition FireSound;
	public LoopingSoundDefinition LoopFiringSound;
}
