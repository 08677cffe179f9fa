/// <summary>
/// The entity is a tower of its side.
/// </summary>
public class TowerDefinition : EntityPluginDefinition< TowerDefinition >
{
}
