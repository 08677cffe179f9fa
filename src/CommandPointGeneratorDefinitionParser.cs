/// <summary>
/// Reads a command point generator from a data row. CommandPointGeneration gives the points and
/// CommandPointInterval gives the seconds between grants, 1 when absent. A row without
/// CommandPointGeneration yields null.
/// </summary>
public static class CommandPointGeneratorDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no CommandPointGeneration.
    /// </summary>
    public static CommandPointGeneratorDefinition Parse( GameDataLoader loader )
    {
        CommandPointGeneratorDefinition definition = null;
        if( loader.HasValue( "CommandPointGeneration" ) )
        {
            definition = new CommandPointGeneratorDefinition();
            definition.Points = loader.GetInt( "CommandPointGeneration" );
            definition.Interval = loader.GetFixedFloat( "CommandPointInterval", FixedFloat.One );
        }
        return definition;
    }
}
