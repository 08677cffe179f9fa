public static class CostDefinitionParser
{
    /// <summary>
    /// Always returns a definition; a missing Cost is 0.
    /// </summary>
    public static CostDefinition Parse( GameDataLoader loader )
    {
        CostDefinition definition = new CostDefinition();
        definition.Cost = loader.GetInt( "Cost", 0 );
        return definition;
    }
}
