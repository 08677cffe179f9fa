/// <summary>
/// The entity's arena of unlock: the data of its definition, which other parts read. It does nothing of
/// its own in a battle.
/// </summary>
public class ArenaUnlock : EntityPlugin< ArenaUnlockDefinition >
{
}
