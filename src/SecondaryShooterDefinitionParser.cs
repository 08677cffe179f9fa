/*
 * Builds a SecondaryShooterDefinition from a game data record, or returns null unless
 * SecondaryTimeBetweenAttacks is present. All range, timing, projectile, turret and sound settings
 * are read only after that check.
 */
using System;


public static class SecondaryShooterDefinitionParser
{
	private const string Range = "SecondaryRange";
	private const string RangeMin = "SecondaryRangeMin";
	private const string TimeBetweenAttacks = "SecondaryTimeBetweenAttacks";
	private const string SetupTime = "SecondarySetupTime";
	private const string ProjectileSpeed = "SecondaryProjectileSpeed";
	private const string ProjectileType = "SecondaryProjectileType";
	private const string Projectile = "SecondaryProjectile";
	private const string ProjectileSpawnDelay = "SecondaryProjectileSpawnDelay";
	private const string FireSound = "SecondaryFireSound";
	private const string FiringLoopSFX = "SecondaryFiringLoopSFX";
	private const string ProjectileParams = "SecondaryProjectileParams";	
	private const string TurretRotationSpeed = "SecondaryTurretRotationSpeed";
	private const string FireConeAngle = "SecondaryFireConeAngle";
	
	public static SecondaryShooterDefinition Parse(GameDataLoader loader)
	{
		SecondaryShooterDefinition definition = null;
		
		if (loader.HasValue(TimeBetweenAttacks))
		{
			definition = new SecondaryShooterDefinition();
			definition.TimeBetweenAttacks = loader.GetFixedFloat( TimeBetweenAttacks );
			definition.Range = loader.GetFixedFloat( Range );
			definition.RangeMin = loader.GetFixedFloat( RangeMin );
			definition.ProjectileSpeed = loader.GetFixedFloat( ProjectileSpeed );
			definition.SetupTime = loader.GetFixedFloat( SetupTime );
			// The projectile type defaults to Projectile. It is combined with the projectile name
			// and the parameter vector and resolved once into the integer handle stored on the
			// definition.
			ProjectileManager.ProjectileType projectileType = loader.GetEnum<ProjectileManager.ProjectileType>( ProjectileType, ProjectileManager.ProjectileType.Projectile );
			FixedVector2 projectileParams = loader.GetFixedVector2( ProjectileParams ); 
			definition.Projectile = Singleton<ProjectileManager>.Instance.GetProjectileHandle( loader.GetString( Projectile ), projectileType, projectileParams );
			definition.ProjectileSpawnDelay = loader.GetFixedFloat( ProjectileSpawnDelay );
			
			// Data gives degrees, and both values are converted to radians here; for example, a
			// cone of 30 becomes about 0.524. A cone of zero stays zero, which the shooter reads
			// as no aim limit.
			definition.TurretRotationSpeed = loader.GetFixedFloat( TurretRotationSpeed ) * FixedFloat.Deg2Rad;
			definition.FireAngleCone = loader.GetFixedFloat( FireConeAngle ) * FixedFloat.Deg2Rad;
			
			// Sounds are optional. An absent or empty name leaves the field null, and the shooter
			// checks for null before playing a sound or creating a loop.
			string fireSound = loader.GetString( FireSound );
			if(string.IsNullOrEmpty(fireSound) == false)
			{
				definition.FireSound = GameData<GameData_SoundDefinitions>.Instance.GetDefinition(fireSound);
			}
			
			string firingLoopSFX = loader.GetString( FiringLoopSFX );
			if(string.IsNullOrEmpty(firingLoopSFX) == false)
			{
				definition.LoopFiringSound = LoopingSoundDefinition.Parse(firingLoopSFX);
			}
		}

		return definition;
	}
}
