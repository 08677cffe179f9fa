/*
 * Builds a complete entity definition from a loader's DeathImpact keys, or returns null when the
 * DeathDamage key is absent. The entity gets owner, level plugin, world position and an AI agent
 * set to the DeathImpact controller type. It also gets a deploy definition with its count and
 * offsets, a damage definition and a shooter definition that holds only the spawn delay. When a
 * push-back duration is given, the damage also carries a second entity definition whose exclusion
 * region pushes nearby regions apart.
 */
using UnityEngine;
using FixedStorageType = System.Int64;

public static class DeathDamageDefinitionParser
{
    private const string DeathDamage							= "DeathDamage";
    private const string DeathImpactCount						= "DeathImpactCount";
    private const string DeathImpactOffsets                     = "DeathImpactOffsets";
    private const string DeathImpactDomain                      = "DeathImpactDomain";
    private const string DeathImpactType						= "DeathImpactType";
    private const string DeathImpactScale						= "DeathImpactScale";
    private const string DeathImpactEffect						= "DeathImpactEffect";
    private const string DeathImpactStunDuration                = "DeathImpactStunDuration";
    private const string DeathImpactPushBackDuration			= "DeathImpactPushBackDuration";
    private const string DeathImpactPushBackSize				= "DeathImpactPushBackSize";
	private const string DeathImpactPushBackScale				= "DeathImpactPushBackScale";                            
    private const string DeathImpactSpawnDelay					= "DeathImpactSpawnDelay";
    private const string DeathImpactSound						= "DeathImpactSound";
    private const string DeathArmourPen							= "DeathArmourPen";

    public static DeathDamageDefinition Parse( GameDataLoader loader )
    {
        DeathDamageDefinition entityDefinition = null;

        if( loader.HasValue( DeathDamage ) == true )
        {
            entityDefinition = new DeathDamageDefinition();
            entityDefinition.DeathDamageEntityDefinition = new EntityDefinition();
            // The id is the loader's own "Id" with a prefix, so "Tank" becomes "Death_Tank"; the
            // push-back entity below uses a longer prefix on the same id.
            entityDefinition.DeathDamageEntityDefinition.Id = "Death_" + loader.GetString( "Id" );
            entityDefinition.DeathDamageEntityDefinition.OwnerDefinition = new OwnerDefinition();
            entityDefinition.DeathDamageEntityDefinition.LevelPluginDefinition = new LevelPluginDefinition();
            entityDefinition.DeathDamageEntityDefinition.AIAgentDefinition = new AIAgentDefinition();
            entityDefinition.DeathDamageEntityDefinition.AIAgentDefinition.AIControllerType = AIControllerLibrary.AIType.DeathImpact;
            entityDefinition.DeathDamageEntityDefinition.WorldPositionDefinition = new WorldPositionDefinition();

            DeployDefinition deploy = new DeployDefinition();
            entityDefinition.DeathDamageEntityDefinition.DeployDefinition = deploy;

            DamageDefinition damage = new DamageDefinition();
            entityDefinition.DeathDamageEntityDefinition.DamageDefinition = damage;
            entityDefinition.DeathDamageEntityDefinition.ShooterDefinition = new ShooterDefinition();
            entityDefinition.DeathDamageEntityDefinition.ShooterDefinition.ProjectileSpawnDelay = loader.GetFixedFloat( DeathImpactSpawnDelay );

            deploy.DeployCount = loader.GetInt( DeathImpactCount, 0 );
            // Deploy time is fixed at zero here and not read from the data.
            deploy.DeployTime = FixedFloat.Zero;

            FixedVector2[] deploymentVectors = loader.GetFixedVector2Array( DeathImpactOffsets );
            // A mismatch only logs a warning and parsing carries on. A count of 0 or 1 is never
            // warned about, even with no offsets given.
            if( deploy.DeployCount > 1 && deploymentVectors.Length != deploy.DeployCount )
            {
                Debug.LogWarning( "Invalid number of deployement offsets in " + loader.GetString( "Id" ) );
            }

            // The offsets array always has exactly DeployCount entries. Missing offsets are padded
            // with zero and extra ones are dropped, so a count of 3 with two offsets gives the two
            // offsets and then (0,0).
            deploy.DeployOffsets = new FixedVector2[deploy.DeployCount];
            for( int i = 0; i < deploy.DeployCount; i++ )
            {
                deploy.DeployOffsets[i] = deploymentVectors.Length <= i ? FixedVector2.Zero : deploymentVectors[i];
            }

            damage.Damage = loader.GetFixedFloat( DeathDamage );
            // Missing keys fall back to a single impact on the Land domain.
            damage.ImpactType = loader.GetEnum< DamageDefinition.DamageImpactType >( DeathImpactType, DamageDefinition.DamageImpactType.Single );
            damage.ImpactDomain = loader.GetEnum< Domain >( DeathImpactDomain, Domain.Land );
            
            // One vector packs two settings: x is the impact scale, and y is halved and converted
            // from degrees to radians. A y of 90 gives an ImpactAngle of 45 degrees, about 0.785
            // radians.
            FixedVector2 impactScale = loader.GetFixedVector2( DeathImpactScale );
            damage.ImpactScale = impactScale.x;
            damage.ImpactAngle = impactScale.y * FixedFloat.Half * FixedFloat.Deg2Rad;

            // The effect is resolved by name through the EffectManager singleton. The sound is
            // looked up only when a name is given; otherwise ImpactSound keeps its default.
            damage.ImpactEffect = EffectManager.Instance.GetEffectHandle( loader.GetString( DeathImpactEffect ) );
            string impactSound = loader.GetString( DeathImpactSound );
            if( string.IsNullOrEmpty( impactSound ) == false )
            {
                damage.ImpactSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( impactSound );
            }

            damage.ArmourPenatration = loader.GetFixedFloat( DeathArmourPen );

            damage.ImpactPushBackDuration = loader.GetFixedFloat( DeathImpactPushBackDuration );
            damage.ImpactStunDuration = loader.GetFixedFloat( DeathImpactStunDuration );

            // The push-back entity exists only for a non-zero push-back duration. With a zero
            // duration, ImpactPushBackDefinition is left unset.
            if( damage.ImpactPushBackDuration != FixedFloat.Zero )
            {
                damage.ImpactPushBackDefinition = new EntityDefinition();
                damage.ImpactPushBackDefinition.Id = "Death_Pushback_" + loader.GetString( "Id" );

                ExclusionRegionDefinition exclusion = new ExclusionRegionDefinition();
                damage.ImpactPushBackDefinition.ExclusionRegionDefinition = exclusion;

                damage.ImpactPushBackDefinition.OwnerDefinition = new OwnerDefinition();
                damage.ImpactPushBackDefinition.LevelPluginDefinition = new LevelPluginDefinition();

                damage.ImpactPushBackDefinition.WorldPositionDefinition = new WorldPositionDefinition();
                
                exclusion.Size = loader.GetFixedVector2( DeathImpactPushBackSize );
				// MaxDimension is the larger component of the half-extent Size, so (2,3) gives 3.
				// The manager uses it for its cheap circular range tests.
				exclusion.MaxDimension = exclusion.Size.x > exclusion.Size.y ? exclusion.Size.x : exclusion.Size.y;
                // A missing push scale defaults to One, which gives an even split against another
                // region with scale One.
                exclusion.PushScale = loader.GetFixedFloat( DeathImpactPushBackScale, FixedFloat.One );
                // Not being a baseplate obstacle sends this region to the manager's active list
                // when enabled, so it is pushed around rather than treated as fixed. SameSideOnly
                // limits its interactions to regions on the same side.
                exclusion.BaseplateObstacle = false;
                exclusion.SameSideOnly = true;
            }
        }

        return entityDefinition;
    }
}
