public static class CamoDefinitionParser
{
    /// <summary>
    /// Returns a definition only when Camo is true.
    /// </summary>
    public static CamoDefinition Parse( GameDataLoader loader )
    {
        return loader.GetBool( "Camo" ) ? new CamoDefinition() : null;
    }
}
