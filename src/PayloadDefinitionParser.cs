public static class PayloadDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no PayloadTargets. Missing triggers default to the targets.
    /// </summary>
    public static PayloadDefinition Parse( GameDataLoader loader )
    {
        PayloadDefinition definition = null;
        if( loader.HasValue( "PayloadTargets" ) )
        {
            definition = new PayloadDefinition();
            definition.PayloadTargets = loader.GetFixedVector2Array( "PayloadTargets" );
            definition.PayloadTriggers = loader.HasValue( "PayloadTriggers" ) ? loader.GetFixedVector2Array( "PayloadTriggers" ) : definition.PayloadTargets;
            definition.WaveSubdivisions = loader.GetInt( "WaveSubdivisions", 1 );
        }
        return definition;
    }
}
