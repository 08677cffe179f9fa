/// <summary>
/// The entity's armour: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Armour : EntityPlugin< ArmourDefinition >
{
}
