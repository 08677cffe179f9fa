/// <summary>
/// The kind of buff that the entity gives, how long it lasts once enabled (no limit when zero),
/// and the sound that loops while it does.
/// </summary>
public class BuffPluginDefinition : EntityPluginDefinition< BuffPluginDefinition >
{
	public BuffControllerLibrary.BuffType ControllerType;
	public FixedFloat Duration;
	public LoopingSoundDefinition LoopSound;
}
