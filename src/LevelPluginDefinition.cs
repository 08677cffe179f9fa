/// <summary>
/// Every entity has a level, given when it spawns.
/// </summary>
public class LevelPluginDefinition : EntityPluginDefinition< LevelPluginDefinition >
{
}
