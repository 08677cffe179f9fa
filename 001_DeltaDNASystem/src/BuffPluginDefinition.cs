/// <summary>
/// The kind of buff that the entity gives, and how long it lasts once enabled (no limit when zero).
/// </summary>
public class BuffPluginDefinition : EntityPluginDefinition< BuffPluginDefinition >
{
	public BuffControllerLibrary.BuffType ControllerType;
	public FixedFloat Duration;
}
