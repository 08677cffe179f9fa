public static class UnityShieldDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Shield. The shield is a card earlier in the table.
    /// </summary>
    public static UnitShieldDefinition Parse( GameDataLoader loader )
    {
        UnitShieldDefinition definition = null;
        if( loader.HasValue( "Shield" ) )
        {
            definition = new UnitShieldDefinition();
            definition.ShieldDefinition = GameData< GameData_Cards >.Instance.GetCard( loader.GetString( "Shield" ) );
        }
        return definition;
    }
}
