/// <summary>
/// Armour takes this much off each hit, less the attacker's armour penetration.
/// </summary>
public class ArmourDefinition : EntityPluginDefinition< ArmourDefinition >
{
	public FixedFloat Armour;
}
