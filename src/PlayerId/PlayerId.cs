using System;

namespace PlayerId
{
	/// <summary>
	/// The player id layer's events and requests: the account played changed; two accounts claim
	/// the same platform account, and the user's answer keeps one; a platform account is unlinked.
	/// </summary>
	public static class PlayerId
	{
		public static event Action<PlayerAccount> OnPlayerIdChanged;
		public static event Action<PlayerAccount, PlayerAccount> OnMergeAccountRequested;

		internal static void ChangePlayerId( PlayerAccount account )
		{
			if( OnPlayerIdChanged != null )
			{
				OnPlayerIdChanged( account );
			}
		}

		/// <summary>
		/// The platform account that the signed-in account links is linked to another player as
		/// well.
		/// </summary>
		public static void RequestMerge( PlayerAccount linkedAccount )
		{
			if( OnMergeAccountRequested != null )
			{
				OnMergeAccountRequested( PlayerIdManager.Instance.CurrentAccount, linkedAccount );
			}
		}

		/// <summary>
		/// The account kept takes the platform accounts of both, and is played from now on.
		/// </summary>
		public static void SetMergeResult( PlayerAccount account1, PlayerAccount account2, MergeResult result )
		{
			PlayerAccount kept = result == MergeResult.KeepFirst ? account1 : account2;
			PlayerAccount dropped = result == MergeResult.KeepFirst ? account2 : account1;
			UserAccount[] linked = new UserAccount[kept.UserAccounts.Length + dropped.UserAccounts.Length];
			kept.UserAccounts.CopyTo( linked, 0 );
			dropped.UserAccounts.CopyTo( linked, kept.UserAccounts.Length );
			kept.UserAccounts = linked;
			PlayerIdManager.Instance.CurrentAccount = kept;
			ChangePlayerId( kept );
		}

		/// <summary>
		/// The platform account of that type is no longer linked to the account played.
		/// </summary>
		public static void Disconnect( AccountType type )
		{
			PlayerAccount current = PlayerIdManager.Instance.CurrentAccount;
			current.UserAccounts = Array.FindAll( current.UserAccounts, account => account.Type != type );
		}
	}
}
