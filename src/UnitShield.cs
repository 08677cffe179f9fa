/// <summary>
/// The entity's shield: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class UnitShield : EntityPlugin< UnitShieldDefinition >
{
}
