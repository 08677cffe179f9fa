/// <summary>
/// Turns a card's data row into a ShooterDefinition: attack timing and ranges, a projectile handle
/// registered with the ProjectileManager, turning speed and fire cone converted to radians, and
/// optional firing sounds.
/// </summary>
public static class ShooterDefinitionParser
{
    /// <summary>
    /// Returns null when TimeBetweenAttacks is absent. The columns mean what their Secondary
    /// columns mean for SecondaryShooterDefinitionParser.
    /// </summary>
    public static ShooterDefinition Parse( GameDataLoader loader )
    {
        ShooterDefinition definition = null;

        if( loader.HasValue( "TimeBetweenAttacks" ) )
        {
            definition = new ShooterDefinition();
            definition.TimeBetweenAttacks = loader.GetFixedFloat( "TimeBetweenAttacks" );
            definition.Range = loader.GetFixedFloat( "Range" );
            definition.RangeMin = loader.GetFixedFloat( "RangeMin" );
            definition.ProjectileSpeed = loader.GetFixedFloat( "ProjectileSpeed" );
            definition.SetupTime = loader.GetFixedFloat( "SetupTime" );
            // A missing ProjectileType gives Projectile, not Direct.
            ProjectileManager.ProjectileType projectileType = loader.GetEnum< ProjectileManager.ProjectileType >( "ProjectileType", ProjectileManager.ProjectileType.Projectile );
            FixedVector2 projectileParams = loader.GetFixedVector2( "ProjectileParams" );
            // The same name and type reuse the handle another card registered; the params are
            // passed, but only name and type pick the handle.
            definition.Projectile = Singleton< ProjectileManager >.Instance.GetProjectileHandle( loader.GetString( "Projectile" ), projectileType, projectileParams );
            definition.ProjectileSpawnDelay = loader.GetFixedFloat( "ProjectileSpawnDelay" );
            // The column is in degrees; Deg2Rad stores radians, so 180 becomes about 3.14.
            definition.TurretRotationSpeed = loader.GetFixedFloat( "TurretRotationSpeed" ) * FixedFloat.Deg2Rad;
            definition.FireAngleCone = loader.GetFixedFloat( "FireConeAngle" ) * FixedFloat.Deg2Rad;

            string fireSound = loader.GetString( "FireSound" );
            // An empty or missing name leaves FireSound null instead of looking up an empty id;
            // the loop sound below works the same way.
            if( string.IsNullOrEmpty( fireSound ) == false )
            {
                definition.FireSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( fireSound );
            }

            string firingLoopSFX = loader.GetString( "FiringLoopSFX" );
            if( string.IsNullOrEmpty( firingLoopSFX ) == false )
            {
                definition.LoopFiringSound = LoopingSoundDefinition.Parse( firingLoopSFX );
            }
        }

        return definition;
    }
}
