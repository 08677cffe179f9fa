public static class RevealDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Reveal.
    /// </summary>
    public static RevealDefinition Parse( GameDataLoader loader )
    {
        RevealDefinition definition = null;
        if( loader.GetBool( "Reveal" ) )
        {
            definition = new RevealDefinition();
            string sound = loader.GetString( "RevealSound" );
            if( string.IsNullOrEmpty( sound ) == false )
            {
                definition.RevealSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( sound );
            }
        }
        return definition;
    }
}
