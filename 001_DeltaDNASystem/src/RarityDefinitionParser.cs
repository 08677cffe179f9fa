public static class RarityDefinitionParser
{
    /// <summary>
    /// Always returns a definition; a missing Rarity is Common.
    /// </summary>
    public static RarityDefinition Parse( GameDataLoader loader )
    {
        RarityDefinition definition = new RarityDefinition();
        definition.Rarity = loader.GetEnum< RarityDefinition.RarityType >( "Rarity", RarityDefinition.RarityType.Common );
        return definition;
    }
}
