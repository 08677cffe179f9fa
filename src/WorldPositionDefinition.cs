/// <summary>
/// Every entity has a position in the world.
/// </summary>
public class WorldPositionDefinition : EntityPluginDefinition< WorldPositionDefinition >
{
}
