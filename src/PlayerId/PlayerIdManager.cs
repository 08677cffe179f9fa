namespace PlayerId
{
	/// <summary>
	/// The account that the game plays as: the one the platform's signed-in user has.
	/// </summary>
	public class PlayerIdManager
	{
		public static PlayerIdManager Instance = new PlayerIdManager();

		public PlayerAccount CurrentAccount = new PlayerAccount();

		/// <summary>
		/// The platform's user signs in: the account of that player, with the platform's user
		/// account of that name. A different player than the one signed in before is a change of
		/// player id.
		/// </summary>
		public void SignIn( string playerId, string alias, AccountType type )
		{
			PlayerAccount previous = CurrentAccount;
			CurrentAccount = new PlayerAccount { Id = playerId, UserAccounts = new[] { new UserAccount { Type = type, Alias = alias } } };
			if( previous.Id != null && previous.Id != playerId )
			{
				PlayerId.ChangePlayerId( CurrentAccount );
			}
		}

		public bool SignedIn
		{
			get { return CurrentAccount.Id != null; }
		}
	}
}
