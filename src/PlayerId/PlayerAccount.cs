using System;

namespace PlayerId
{
	/// <summary>
	/// A player's account: the player's id and the platform accounts linked to it.
	/// </summary>
	public class PlayerAccount
	{
		public string Id;
		public UserAccount[] UserAccounts = new UserAccount[0];

		/// <summary>
		/// Null when no account of that type is linked.
		/// </summary>
		public UserAccount GetUserAccount( AccountType type )
		{
			return Array.Find( UserAccounts, account => account.Type == type );
		}
	}
}
