using System.Collections.Generic;
using System.Diagnostics;
using PlayerIOClient;

/// <summary>
/// A player waiting in the matchmaking room. Once the server has paired them it is Complete: the
/// game room to join, the opponent and their rating, and the time spent in the queue. Update
/// reports the search and the match once, when it has completed.
/// </summary>
public class MatchMakingResult
{
	private readonly Stopwatch _queued = Stopwatch.StartNew();
	private Connection _connection;
	private bool _reported;

	public string PlayerId;
	public string JoinResult;
	public string ResultOpponent;
	public int ResultOpponentRating;
	public bool Complete;
	public float TimeInQueue;

	public MatchMakingResult( string playerId, int rating )
	{
		PlayerId = playerId;
		Dictionary<string, string> joinData = new Dictionary<string, string> { { "PlayerId", playerId }, { "Rating", rating.ToString() } };
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.Multiplayer.CreateJoinRoom( null, "MatchMaker", false, null, joinData, Joined, error => UnityEngine.Debug.LogError( "Matchmaking failed: " + error.Message ) );
	}

	public int TimeInQueueMilliseconds
	{
		get { return (int)( TimeInQueue * 1000 ); }
	}

	private void Joined( Connection connection )
	{
		_connection = connection;
		_connection.OnMessage += ( sender, message ) =>
		{
			if( message.Type == "Matched" )
			{
				JoinResult = message.GetString( 0 );
				ResultOpponent = message.GetString( 1 );
				ResultOpponentRating = message.GetInt( 2 );
				TimeInQueue = (float)_queued.Elapsed.TotalSeconds;
				Complete = true;
				_connection.Disconnect();
			}
		};
	}

	public void Update()
	{
		if( Complete && !_reported )
		{
			_reported = true;
			DeltaDNASystem.SearchingMatchEvent.Send( TimeInQueue );
			DeltaDNASystem.MatchLoadedEvent.Send( this );
		}
	}
}
