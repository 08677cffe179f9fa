/// <summary>
/// The entity's cost: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Cost : EntityPlugin< CostDefinition >
{
}
