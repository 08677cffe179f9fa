/// <summary>
/// Builds the unit's art definition from the current data row: once Model is present, the world
/// model and card art are read alongside it without checks of their own.
/// </summary>
public static class ModelDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Model.
    /// </summary>
    public static ModelDefinition Parse( GameDataLoader loader )
    {
        ModelDefinition definition = null;
        if( loader.HasValue( "Model" ) )
        {
            definition = new ModelDefinition();
            definition.Model = loader.GetString( "Model" );
            definition.WorldModel = loader.GetString( "WorldModel" );
            definition.CardArt = loader.GetString( "CardArt" );
        }
        return definition;
    }
}
