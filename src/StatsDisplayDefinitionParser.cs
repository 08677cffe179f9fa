public static class StatsDisplayDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no StatsDisplay, the id of a CardStatDisplay row.
    /// </summary>
    public static StatsDisplayDefinition Parse( GameDataLoader loader )
    {
        StatsDisplayDefinition definition = null;
        if( loader.HasValue( "StatsDisplay" ) )
        {
            definition = new StatsDisplayDefinition();
            definition.StatsDisplay = GameData< GameData_CardStatDisplay >.Instance.GetDisplay( loader.GetString( "StatsDisplay" ) );
        }
        return definition;
    }
}
