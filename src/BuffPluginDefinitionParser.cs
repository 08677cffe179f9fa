/// <summary>
/// Builds a buff definition from game data only when a BuffType is present, reading its kind, its
/// duration and an optional looping sound.
/// </summary>
public static class BuffPluginDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no BuffType.
    /// </summary>
    public static BuffPluginDefinition Parse( GameDataLoader loader )
    {
        BuffPluginDefinition definition = null;
        if( loader.HasValue( "BuffType" ) )
        {
            definition = new BuffPluginDefinition();
            definition.ControllerType = loader.GetEnum< BuffControllerLibrary.BuffType >( "BuffType", BuffControllerLibrary.BuffType.Damage );
            definition.Duration = loader.GetFixedFloat( "BuffDuration" );

            string loopSFX = loader.GetString( "BuffLoopSFX" );
            // Only a non-empty BuffLoopSFX gets a looping sound; otherwise LoopSound stays null
            // and the buff plays none.
            if( string.IsNullOrEmpty( loopSFX ) == false )
            {
                definition.LoopSound = LoopingSoundDefinition.Parse( loopSFX );
            }
        }
        return definition;
    }
}
