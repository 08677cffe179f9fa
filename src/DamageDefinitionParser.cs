/// <summary>
/// Builds a damage definition from a data row that has a Damage column. ImpactScale's x is the
/// scale. Its y is the depth for Rectangle and Wave impacts; otherwise it is a full angle in
/// degrees, halved and turned into radians, so 90 becomes a half-angle of about 0.785. Any nonzero
/// ImpactPushBackDuration adds a push-back entity definition with Id Pushback_ plus the row's Id.
/// That definition's exclusion region takes ImpactPushBackSize, with its larger side as
/// MaxDimension and a push scale that defaults to 1; SameSideOnly is set and BaseplateObstacle
/// cleared. ImpactType defaults to Single and ImpactDomain to Land.
/// </summary>
public static class DamageDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Damage. The columns mean what their Secondary columns mean
    /// for SecondaryDamageDefinitionParser.
    /// </summary>
    public static DamageDefinition Parse( GameDataLoader loader )
    {
        DamageDefinition definition = null;

        if( loader.HasValue( "Damage" ) )
        {
            definition = new DamageDefinition();
            definition.Damage = loader.GetFixedFloat( "Damage" );
            definition.ImpactType = loader.GetEnum< DamageDefinition.DamageImpactType >( "ImpactType", DamageDefinition.DamageImpactType.Single );
            FixedVector2 impactScale = loader.GetFixedVector2( "ImpactScale" );
            definition.ImpactScale = impactScale.x;
            if( definition.ImpactType == DamageDefinition.DamageImpactType.Rectangle || definition.ImpactType == DamageDefinition.DamageImpactType.Wave )
            {
                definition.ImpactScale2 = impactScale.y;
            }
            else
            {
                definition.ImpactAngle = impactScale.y * FixedFloat.Half * FixedFloat.Deg2Rad;
            }
            definition.ImpactEffect = Singleton< EffectManager >.Instance.GetEffectHandle( loader.GetString( "ImpactEffect" ) );
            definition.ArmourPenatration = loader.GetFixedFloat( "ArmourPen" );
            definition.ImpactPushBackDuration = loader.GetFixedFloat( "ImpactPushBackDuration" );
            definition.ImpactStunDuration = loader.GetFixedFloat( "ImpactStunDuration" );

            string impactSound = loader.GetString( "ImpactSound" );
            if( string.IsNullOrEmpty( impactSound ) == false )
            {
                definition.ImpactSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( impactSound );
            }

            if( definition.ImpactPushBackDuration != FixedFloat.Zero )
            {
                definition.ImpactPushBackDefinition = new EntityDefinition();
                definition.ImpactPushBackDefinition.Id = "Pushback_" + loader.GetString( "Id" );
                ExclusionRegionDefinition exclusion = new ExclusionRegionDefinition();
                definition.ImpactPushBackDefinition.ExclusionRegionDefinition = exclusion;
                definition.ImpactPushBackDefinition.OwnerDefinition = new OwnerDefinition();
                definition.ImpactPushBackDefinition.LevelPluginDefinition = new LevelPluginDefinition();
                definition.ImpactPushBackDefinition.WorldPositionDefinition = new WorldPositionDefinition();
                exclusion.Size = loader.GetFixedVector2( "ImpactPushBackSize" );
                exclusion.MaxDimension = exclusion.Size.x > exclusion.Size.y ? exclusion.Size.x : exclusion.Size.y;
                exclusion.PushScale = loader.GetFixedFloat( "ImpactPushBackScale", FixedFloat.One );
                exclusion.BaseplateObstacle = false;
                exclusion.SameSideOnly = true;
            }

            definition.ImpactDomain = loader.GetEnum< Domain >( "ImpactDomain", Domain.Land );
        }

        return definition;
    }
}
