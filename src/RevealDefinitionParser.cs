public static class RevealDefinitionParser
{
    /// <summary>
    /// Every card has a reveal; its sound is null when the data gives none.
    /// </summary>
    public static RevealDefinition Parse( GameDataLoader loader )
    {
        RevealDefinition definition = new RevealDefinition();
        string sound = loader.GetString( "RevealSound" );
        if( string.IsNullOrEmpty( sound ) == false )
        {
            definition.RevealSound = GameData< GameData_SoundDefinitions >.Instance.GetDefinition( sound );
        }
        return definition;
    }
}
