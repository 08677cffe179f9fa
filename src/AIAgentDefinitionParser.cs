public static class AIAgentDefinitionParser
{
    /// <summary>
    /// Every card has an AI; AIType names its controller and defaults to Generic.
    /// </summary>
    public static AIAgentDefinition Parse( GameDataLoader loader )
    {
        AIAgentDefinition definition = new AIAgentDefinition();
        definition.AIControllerType = loader.GetEnum< AIControllerLibrary.AIType >( "AIType", AIControllerLibrary.AIType.Generic );
        return definition;
    }
}
