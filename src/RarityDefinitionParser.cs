public static class RarityDefinitionParser
{
    /// <summary>
    /// Always returns a definition, with the upgrade steps of its rarity; a missing Rarity is Common.
    /// </summary>
    public static RarityDefinition Parse( GameDataLoader loader )
    {
        RarityDefinition definition = new RarityDefinition();
        definition.Rarity = loader.GetEnum< RarityDefinition.RarityType >( "Rarity", RarityDefinition.RarityType.Common );
        definition.RarityUpgradeDefinition = GameData< GameData_Rarity >.Instance.GetDefinition( definition.Rarity );
        return definition;
    }
}
