public static class ArmourDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Armour.
    /// </summary>
    public static ArmourDefinition Parse( GameDataLoader loader )
    {
        ArmourDefinition definition = null;
        if( loader.HasValue( "Armour" ) )
        {
            definition = new ArmourDefinition();
            definition.Armour = loader.GetFixedFloat( "Armour" );
        }
        return definition;
    }
}
