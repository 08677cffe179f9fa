using PlayerIOClient;
using UnityEngine;

/// <summary>
/// The game's session with the PlayerIO server. Connect makes the default connection, which the
/// other ServerAPI classes go through.
/// </summary>
public class ServerAPI_Connection
{
	static ServerAPI_Connection _defaultConnection;

	Client _client;

	public static ServerAPI_Connection DefaultConnection
	{
		get { return _defaultConnection; }
	}

	public static ServerAPI_Connection Connect(string userId)
	{
		ServerAPI_Connection connection = new ServerAPI_Connection();
		_defaultConnection = connection;
		PlayerIO.Connect(userId, client => connection._client = client, error => Debug.LogError("Connection failed: " + error.Message));
		return connection;
	}

	public Client PlayerIOClient
	{
		get { return _client; }
	}
}
