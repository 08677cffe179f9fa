public static class TargetingDefinitionParser
{
    /// <summary>
    /// Always returns a definition, since every entity is looked at by enemy targeting. The target
    /// type falls back to All.
    /// </summary>
    public static TargetingDefinition Parse( GameDataLoader loader )
    {
        TargetingDefinition definition = new TargetingDefinition();
        definition.PreferedTarget = loader.GetEnum< TargetingDefinition.TargetType >( "PreferedTarget", TargetingDefinition.TargetType.All );
        definition.AgroRange = loader.GetFixedFloat( "AgroRange" );
        definition.UntargetableUnit = loader.GetBool( "UntargetableUnit" );
        return definition;
    }
}
