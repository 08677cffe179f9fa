/// <summary>
/// Builds a row's HealthDefinition, or returns null when the row has no Health. A non-empty
/// DeathSound id is looked up in the sound table, so that table must be loaded first; an unknown id
/// logs a warning and leaves the sound null.
/// </summary>
public static class HealthDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Health.
    /// </summary>
    public static HealthDefinition Parse( GameDataLoader loader )
    {
        HealthDefinition definition = null;
        if( loader.HasValue( "Health" ) )
        {
            definition = new HealthDefinition();
            definition.Health = loader.GetFixedFloat( "Health" );
            definition.HealthPerLevel = loader.GetFixedFloat( "HealthPerLevel" );
            string deathSound = loader.GetString( "DeathSound" );
            if( string.IsNullOrEmpty( deathSound ) == false )
            {
                definition.DeathSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( deathSound );
            }
        }
        return definition;
    }
}
