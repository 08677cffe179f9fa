public static class RevealDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Reveal.
    /// </summary>
    public static RevealDefinition Parse( GameDataLoader loader )
    {
        return loader.GetBool( "Reveal" ) ? new RevealDefinition() : null;
    }
}
