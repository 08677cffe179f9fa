/// <summary>
/// The arena that unlocks the card, and how many copies a new player starts with. A development-only card is left out of the card table.
/// </summary>
public class ArenaUnlockDefinition : EntityPluginDefinition< ArenaUnlockDefinition >
{
	public int Arena;
	public bool DevelopmentOnly;
	public int StartingCardCount;
}
