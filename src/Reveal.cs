/// <summary>
/// The entity's reveal: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Reveal : EntityPlugin< RevealDefinition >
{
}
