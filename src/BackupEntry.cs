/// <summary>
/// A backup of a player: the player, and the PlayerBackups record that holds their deck and
/// rating records as they were.
/// </summary>
public class BackupEntry
{
	public Player BackedUpPlayer;
	public StorageCache StorageCacheResult;
}
