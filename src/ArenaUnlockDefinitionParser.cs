public static class ArenaUnlockDefinitionParser
{
    /// <summary>
    /// Always returns a definition, so every card has an unlock arena.
    /// </summary>
    public static ArenaUnlockDefinition Parse( GameDataLoader loader )
    {
        ArenaUnlockDefinition definition = new ArenaUnlockDefinition();
        definition.Arena = loader.GetInt( "Arena", 1 );
        definition.DevelopmentOnly = loader.GetBool( "DevelopmentOnly" );
        definition.StartingCardCount = loader.GetInt( "StartingCardCount", 0 );
        return definition;
    }
}
