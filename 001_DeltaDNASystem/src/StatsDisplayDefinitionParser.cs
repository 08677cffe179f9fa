public static class StatsDisplayDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no StatsDisplay.
    /// </summary>
    public static StatsDisplayDefinition Parse( GameDataLoader loader )
    {
        return loader.HasValue( "StatsDisplay" ) ? new StatsDisplayDefinition() : null;
    }
}
