/// <summary>
/// The entity's owner: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class Owner : EntityPlugin< OwnerDefinition >
{
}
