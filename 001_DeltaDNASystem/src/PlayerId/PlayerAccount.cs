namespace PlayerId
{
	/// <summary>
	/// A player's account: the platform accounts linked to it.
	/// </summary>
	public class PlayerAccount
	{
		public UserAccount[] UserAccounts = new UserAccount[0];
	}
}
