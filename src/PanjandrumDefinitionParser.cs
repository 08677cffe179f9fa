/// <summary>
/// Builds the rolling charge's settings from the current data row, reading all five Panjandrum
/// values once PanjandrumMaxSpeed is present.
/// </summary>
public static class PanjandrumDefinitionParser
{
    /// <summary>
    /// Returns null when the data has no PanjandrumMaxSpeed.
    /// </summary>
    public static PanjandrumDefinition Parse( GameDataLoader loader )
    {
        PanjandrumDefinition definition = null;
        if( loader.HasValue( "PanjandrumMaxSpeed" ) )
        {
            definition = new PanjandrumDefinition();
            // The other four values have no presence check of their own, so MaxSpeed alone decides
            // whether the unit gets a charge definition.
            definition.StartupDelay = loader.GetFixedFloat( "PanjandrumStartupDelay" );
            definition.MinSpeed = loader.GetFixedFloat( "PanjandrumMinSpeed" );
            definition.MaxSpeed = loader.GetFixedFloat( "PanjandrumMaxSpeed" );
            definition.Acceleration = loader.GetFixedFloat( "PanjandrumAcceleration" );
            definition.TriggerRegion = loader.GetFixedVector2( "PanjandrumTriggerRegion" );
        }
        return definition;
    }
}
