namespace PlayerId
{
	/// <summary>
	/// A platform account linked to the player's account, with its name on that platform.
	/// </summary>
	public class UserAccount
	{
		public string Alias;
	}
}
