using System.Collections.Generic;

/// <summary>
/// The card requests of the player's clan. Refresh reads them, newest first; once they show, the
/// player has the cards given to their own request since they last looked. Each entry shows who
/// asks for which card and how many have come, and Donate gives one.
/// </summary>
public class GUIClanDonations : UIMappings
{
	public static GUIClanDonations Instance;

	private StorageCacheListResult _loading;
	private readonly List<Entry> _requests = new List<Entry>();

	private enum Lists
	{
		Requests
	}

	private enum Function
	{
		Refresh
	}

	private class Entry : UIMappings
	{
		private enum Labels
		{
			PlayerId,
			CardId,
			Received
		}

		private enum Function
		{
			Donate
		}

		public Entry( StorageCache request )
		{
			AddLabels( typeof( Labels ), label => label == (int)Labels.Received ? request.DatabaseObject.GetInt( "Received", 0 ) + "/" + request.DatabaseObject.GetInt( "Count", 0 ) : request.DatabaseObject.GetString( ( (Labels)label ).ToString(), string.Empty ) );
			AddFunctions( typeof( Function ), function => Singleton<PlayerManager>.Instance.DefaultPlayer.Clan.Management.Donate( request ) );
		}
	}

	public GUIClanDonations()
	{
		AddValues( typeof( Lists ), list => Requests.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < Requests.Count ? Requests[index] : null );
		AddFunctions( typeof( Function ), function => Refresh() );
	}

	private void Refresh()
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		if( player.Clan == null )
		{
			return;
		}
		_loading = ServerAPI_Storage.LoadRange( "ClanDonations", "ByClan", new object[] { player.Clan.Information.Id }, null, null, ServerAPI_Clan.MaxMembers );
	}

	/// <summary>
	/// The requests read last, taken in once the load has come.
	/// </summary>
	private List<Entry> Requests
	{
		get
		{
			if( _loading != null && _loading.State != ServerAPI_Storage.State.Loading )
			{
				TakeRequests( _loading.Results );
				_loading = null;
			}
			return _requests;
		}
	}

	private void TakeRequests( List<StorageCache> requests )
	{
		_requests.Clear();
		foreach( StorageCache request in requests )
		{
			_requests.Add( new Entry( request ) );
			ClanManagement.TakeDonations( request.DatabaseObject );
		}
	}
}
