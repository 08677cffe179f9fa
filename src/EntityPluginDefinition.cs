/// <summary>
/// The data of one plugin of an entity definition. A definition whose plugin type was never
/// registered makes no plugin.
/// </summary>
public abstract class EntityPluginDefinition
{
	public abstract string PluginName { get; }

	public abstract EntityPlugin CreatePlugin();
}
