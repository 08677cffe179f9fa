using System;
using System.Linq;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// An action on a clan. Execute loads the clan's record and the PlayerClans records of the players
/// whose membership it changes (or the records of another table that it changes), makes the change
/// on them, and saves them all; Update advances it until it has Completed, and the players in
/// memory that it moved in or out of the clan follow. A change that the server refuses (it gives no
/// history entry), a clan that no longer exists, or a failed load or save ends it in Error.
/// </summary>
public class ClanActionRequest
{
	private readonly Clan _clan;
	private readonly string[] _players;
	private readonly string _table;
	private readonly Func<DatabaseObject, DatabaseObject[], string> _change;
	private StorageCache[] _records;
	private StorageCommitRequest _commit;

	public bool Started;
	public bool Completed;
	public bool Error;
	public bool DeletesClan;

	/// <summary>
	/// change gets the clan's record and the players' records, in the order given; it returns the
	/// history entry, empty for none, or null when the change is refused.
	/// </summary>
	public ClanActionRequest( Clan clan, string[] players, Func<DatabaseObject, DatabaseObject[], string> change, string table = "PlayerClans" )
	{
		_clan = clan;
		_players = players;
		_table = table;
		_change = change;
	}

	public void Execute()
	{
		Started = true;
		_records = new StorageCache[_players.Length + 1];
		_records[0] = ServerAPI_Storage.LoadData( "Clans", _clan.Information.Id );
		for( int i = 0; i < _players.Length; i++ )
		{
			_records[i + 1] = ServerAPI_Storage.LoadData( _table, _players[i] );
		}
	}

	/// <summary>
	/// The players in memory whose membership changed show the clan they joined, or none.
	/// </summary>
	private void UpdatePlayers()
	{
		foreach( StorageCache record in _records.Skip( 1 ) )
		{
			string playerId = record.DatabaseObject.Key;
			Player player = Singleton<PlayerManager>.Instance.DefaultPlayer.Id == playerId ? Singleton<PlayerManager>.Instance.DefaultPlayer : PlayerCache.Find( playerId );
			bool member = record.DatabaseObject.GetString( "ClanId", string.Empty ) == _clan.Information.Id;
			if( player != null && member && player.Clan != _clan )
			{
				player.SetClan( _clan );
				player.PlayerClanData.ClanJoinedTime = ServerAPI_Time.Now;
			}
			else if( player != null && !member && player.Clan == _clan )
			{
				player.SetClan( null );
			}
		}
	}

	public void Update()
	{
		if( Completed || _records == null )
		{
			return;
		}
		if( _commit == null )
		{
			if( _records.Any( record => record.State == ServerAPI_Storage.State.Loading ) )
			{
				return;
			}
			DatabaseObject clan = _records[0].DatabaseObject;
			string entry = null;
			if( _records.All( record => record.State == ServerAPI_Storage.State.Loaded ) && clan.ExistsInDatabase )
			{
				entry = _change( clan, _records.Skip( 1 ).Select( record => record.DatabaseObject ).ToArray() );
			}
			if( entry == null )
			{
				Debug.Log( "Clan action refused on " + _clan.Information.Id );
				Error = true;
				Completed = true;
				return;
			}
			DatabaseObject members = clan.GetObjectOrAdd( "Members" );
			clan.Set( "NumMembers", members.Count() );
			if( entry.Length > 0 )
			{
				DatabaseObject history = clan.GetObjectOrAdd( "History" );
				history.Set( history.Count().ToString(), entry );
			}
			_commit = new StorageCommitRequest( _records.Skip( DeletesClan ? 1 : 0 ).Select( record => record.DatabaseObject ).ToArray() );
		}
		if( _commit.State != ServerAPI_Storage.State.Loading )
		{
			Error = _commit.State == ServerAPI_Storage.State.Error;
			if( !Error && DeletesClan )
			{
				ServerAPI_Storage.DeleteData( "Clans", _clan.Information.Id );
			}
			if( !Error )
			{
				// The clan holds the saved members before the players look their rank up in it.
				Clan.FromRecord( _records[0] );
				UpdatePlayers();
			}
			Completed = true;
		}
	}
}
