public static class OwnerDefinitionParser
{
    /// <summary>
    /// Always returns a definition: every card has an owner.
    /// </summary>
    public static OwnerDefinition Parse( GameDataLoader loader )
    {
        return new OwnerDefinition();
    }
}
