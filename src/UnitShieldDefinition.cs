/// <summary>
/// The shield entity that protects the unit.
/// </summary>
public class UnitShieldDefinition : EntityPluginDefinition< UnitShieldDefinition >
{
	public EntityDefinition ShieldDefinition;
}
