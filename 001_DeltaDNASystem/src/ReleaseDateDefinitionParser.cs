public static class ReleaseDateDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no ReleaseDate.
    /// </summary>
    public static ReleaseDateDefinition Parse( GameDataLoader loader )
    {
        return loader.HasValue( "ReleaseDate" ) ? new ReleaseDateDefinition() : null;
    }
}
