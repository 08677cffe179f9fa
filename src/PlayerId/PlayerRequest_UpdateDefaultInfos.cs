using PlayerIOClient;

namespace PlayerId
{
	/// <summary>
	/// Saves the player's default account information where the account mappings are: the
	/// PlayerAccountMappings record of the default account, keyed by the player's id, with the new
	/// alias (and picture, when one is given), so that a search by alias finds the player.
	/// </summary>
	public class PlayerRequest_UpdateDefaultInfos
	{
		/// <summary>
		/// The account type of the default account.
		/// </summary>
		public const int DefaultAccountType = 0;

		public PlayerRequest_UpdateDefaultInfos( string playerId, AsyncFilterString alias, string picture, Callback<DatabaseObject> successCallback, Callback errorCallback )
		{
			ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.LoadOrCreate( "PlayerAccountMappings", playerId, mapping =>
			{
				mapping.Set( "AccountType", DefaultAccountType ).Set( "Alias", (string)alias ).Set( "PlayerId", playerId );
				if( picture != null )
				{
					mapping.Set( "Picture", picture );
				}
				ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.SaveChanges( new[] { mapping }, () =>
				{
					if( successCallback != null )
					{
						successCallback( mapping );
					}
				}, error =>
				{
					if( errorCallback != null )
					{
						errorCallback();
					}
				} );
			}, error =>
			{
				if( errorCallback != null )
				{
					errorCallback();
				}
			} );
		}
	}
}
