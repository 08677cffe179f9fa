/// <summary>
/// The entity's stats display: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class StatsDisplay : EntityPlugin< StatsDisplayDefinition >
{
}
