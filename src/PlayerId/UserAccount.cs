namespace PlayerId
{
	/// <summary>
	/// A platform account linked to a player: its type and the user's name there.
	/// </summary>
	public class UserAccount
	{
		public AccountType Type;
		public string Alias;
	}
}
