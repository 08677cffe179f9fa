/// <summary>
/// The entity's tower: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Tower : EntityPlugin< TowerDefinition >
{
}
