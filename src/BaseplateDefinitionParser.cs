public static class BaseplateDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no BaseSize, so only buildings get a footprint.
    /// </summary>
    public static BaseplateDefinition Parse( GameDataLoader loader )
    {
        BaseplateDefinition definition = null;
        if( loader.HasValue( "BaseSize" ) )
        {
            definition = new BaseplateDefinition();
            definition.Size = loader.GetFixedVector2( "BaseSize" );
        }
        return definition;
    }
}
