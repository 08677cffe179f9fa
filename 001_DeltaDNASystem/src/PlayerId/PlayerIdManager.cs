namespace PlayerId
{
	/// <summary>
	/// The player's account on this device and the platform accounts linked to it.
	/// </summary>
	public class PlayerIdManager
	{
		public static PlayerIdManager Instance = new PlayerIdManager();

		public PlayerAccount CurrentAccount = new PlayerAccount();
	}
}
