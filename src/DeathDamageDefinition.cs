/// <summary>
/// The death impact: a separate entity spawned where the unit dies.
/// </summary>
public class DeathDamageDefinition : EntityPluginDefinition< DeathDamageDefinition >
{
	public EntityDefinition DeathDamageEntityDefinition;
}
