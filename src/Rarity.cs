/// <summary>
/// The entity's rarity: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Rarity : EntityPlugin< RarityDefinition >
{
}
