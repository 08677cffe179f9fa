using PlayerIOClient;

/// <summary>
/// How many copies of a card the player has received, by source, and given away, by reason, and
/// how often it was played in matches.
/// </summary>
public class CardStatistics
{
	public enum CardSource
	{
		Chest,
		CrateReward,
		Donation,
		Purchased
	}

	public enum CardGiven
	{
		Donated,
		Upgraded
	}

	private int[] _received = new int[4];
	private int[] _given = new int[2];
	private int _matchesPlayed;
	private int _timesPlayed;

	public void Recieved( int count, CardSource source )
	{
		_received[(int)source] += count;
	}

	public void Used( int count, CardGiven reason )
	{
		_given[(int)reason] += count;
	}

	/// <summary>
	/// Counts a match in which the card was played count times; a match where it wasn't played
	/// is not counted.
	/// </summary>
	public void ApplyMatchUsage( int count )
	{
		if( count > 0 )
		{
			_matchesPlayed++;
			_timesPlayed += count;
		}
	}

	public int RecievedFromChests
	{
		get { return _received[(int)CardSource.Chest]; }
	}

	public void Load( DatabaseObject data )
	{
		foreach( CardSource source in System.Enum.GetValues( typeof( CardSource ) ) )
		{
			_received[(int)source] = data.GetInt( "Received" + source, 0 );
		}
		foreach( CardGiven reason in System.Enum.GetValues( typeof( CardGiven ) ) )
		{
			_given[(int)reason] = data.GetInt( "Given" + reason, 0 );
		}
		_matchesPlayed = data.GetInt( "MatchesPlayed", 0 );
		_timesPlayed = data.GetInt( "TimesPlayed", 0 );
	}

	public void Save( DatabaseObject data )
	{
		foreach( CardSource source in System.Enum.GetValues( typeof( CardSource ) ) )
		{
			data.Set( "Received" + source, _received[(int)source] );
		}
		foreach( CardGiven reason in System.Enum.GetValues( typeof( CardGiven ) ) )
		{
			data.Set( "Given" + reason, _given[(int)reason] );
		}
		data.Set( "MatchesPlayed", _matchesPlayed );
		data.Set( "TimesPlayed", _timesPlayed );
	}
}
