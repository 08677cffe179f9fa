/// <summary>
/// The entity's level: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class LevelPlugin : EntityPlugin< LevelPluginDefinition >
{
}
