public static class MovementDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no Speed, so buildings stay put. TurnSpeed is read in degrees
    /// a second.
    /// </summary>
    public static MovementDefinition Parse( GameDataLoader loader )
    {
        MovementDefinition definition = null;
        if( loader.HasValue( "Speed" ) )
        {
            definition = new MovementDefinition();
            definition.Speed = loader.GetFixedFloat( "Speed" );
            definition.TurnSpeed = loader.GetFixedFloat( "TurnSpeed", FixedFloat.FromIntValue( 360 ) ) * FixedFloat.Deg2Rad;
        }
        return definition;
    }
}
