/// <summary>
/// Builds a card's ReleaseDateDefinition when its row has a release date, reading the date text and
/// the flags for announcing it or leaving it unknown.
/// </summary>
public static class ReleaseDateDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no ReleaseDate.
    /// </summary>
    public static ReleaseDateDefinition Parse( GameDataLoader loader )
    {
        ReleaseDateDefinition definition = null;
        if( loader.HasValue( "ReleaseDate" ) )
        {
            definition = new ReleaseDateDefinition();
            // InvariantCulture reads the text the same on every device locale.
            definition.ReleaseDate = System.DateTime.Parse( loader.GetString( "ReleaseDate" ), System.Globalization.CultureInfo.InvariantCulture );
            definition.ReleaseDateAnnounced = loader.GetBool( "ReleaseDateAnnounced" );
            definition.DateUnknownOnPurpose = loader.GetBool( "DateUnknownOnPurpose" );
        }
        return definition;
    }
}
