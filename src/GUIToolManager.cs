/*
 * Collects inputs for the tools' processes in two dictionaries that the UI mappings write. Each
 * function either queues a ToolProcess on the ToolManager singleton or, for promote, demote and
 * clan kick, calls the manager directly. Inputs are read when the function runs, so fields must be
 * filled in before pressing it. An unset label reads as empty and an unset value as 0. The player
 * id shares the label store, which the player search also writes through PlayerId. Run only sets
 * the manager's running flag, and Clear empties the queue.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The tools' process screen: the player that the processes work on, the values that they take,
/// one function per process that queues it, and the queue with each process's state. Run runs the
/// queue; Clear empties it.
/// </summary>
public class GUIToolManager : UIMappings
{
	public static GUIToolManager Instance = new GUIToolManager();

	/// <summary>
	/// An entry exists only after the UI has set it, so every read goes through Label or Value for
	/// the default.
	/// </summary>
	private readonly Dictionary<Labels, string> _labels = new Dictionary<Labels, string>();
	/// <summary>
	/// Values are stored as floats and truncated when read, so 2.7 becomes 2.
	/// </summary>
	private readonly Dictionary<Values, float> _values = new Dictionary<Values, float>();

	private enum Labels
	{
		PlayerId,
		CrateId,
		ClanName,
		ClanDescription,
		SearchTerm,
		Processes
	}

	private enum Values
	{
		Supplies,
		Premium,
		Level,
		WinCount,
		Rating,
		Arena,
		Slot,
		InstantUnlock
	}

	private enum Function
	{
		AwardCrate,
		SetCurrency,
		SetLevel,
		SetPlayerStats,
		SetRating,
		SetRatingPlayerInfo,
		SkipTutorial,
		UnlockAllCards,
		GiveMaxLevels,
		FlattenCardLevels,
		ResetPlayer,
		Promote,
		Demote,
		KickPlayerFromClan,
		SetClanName,
		SetClanDescription,
		TestPlayerSearch,
		Run,
		Clear
	}

	public GUIToolManager()
	{
		AddLabels( typeof( Labels ), GetLabel, ( label, text ) => _labels[(Labels)label] = text );
		AddValues( typeof( Values ), value => Value( (Values)value ), ( value, set ) => _values[(Values)value] = set );
		AddFunctions( typeof( Function ), ExecuteGUIToolManager );
	}

	/// <summary>
	/// The player that the processes work on.
	/// </summary>
	public string PlayerId
	{
		get { return Label( Labels.PlayerId ); }
		// This writes the same entry as typing into the PlayerId label.
		set { _labels[Labels.PlayerId] = value; }
	}

	private string Label( Labels label )
	{
		string text;
		return _labels.TryGetValue( label, out text ) ? text : string.Empty;
	}

	private int Value( Values value )
	{
		float number;
		return _values.TryGetValue( value, out number ) ? (int)number : 0;
	}

	private string GetLabel( int label )
	{
		if( (Labels)label != Labels.Processes )
		{
			return Label( (Labels)label );
		}
		ToolManager.ToolProcessList list = Singleton<ToolManager>.Instance.ProcessList;
		// The queue is listed live, one line per process: its description, a colon and its current
		// state.
		return string.Join( "\n", Enumerable.Range( 0, list.ProcessCount ).Select( i => list.GetProcess( i ).GetUIDescription() + ": " + list.GetProcess( i ).State ) );
	}

	/// <summary>
	/// The clan of the player, once the player has loaded.
	/// </summary>
	private string ClanId
	{
		get
		{
			// The player is looked up by the current id and added to the cache when absent; a
			// player without a clan gives an empty id.
			Player player = PlayerCache.GetOrAddPlayer( PlayerId );
			return player.Clan != null ? player.Clan.Information.Id : string.Empty;
		}
	}

	private void ExecuteGUIToolManager( int function )
	{
		ToolManager tools = Singleton<ToolManager>.Instance;
		// The id is read once, so everything created by this press works on the same player.
		string id = PlayerId;
		switch( (Function)function )
		{
			case Function.AwardCrate:
				// Any non-zero InstantUnlock value counts as on.
				tools.ProcessList.Add( new ToolProcess_AwardCrate( id, Label( Labels.CrateId ), Value( Values.Arena ), Value( Values.Slot ), Value( Values.InstantUnlock ) != 0 ) );
				break;
			case Function.SetCurrency:
				tools.ProcessList.Add( new ToolProcess_SetCurrency( id, Value( Values.Supplies ), Value( Values.Premium ) ) );
				break;
			case Function.SetLevel:
				tools.ProcessList.Add( new ToolProcess_SetLevel( id, Value( Values.Level ) ) );
				break;
			case Function.SetPlayerStats:
				tools.ProcessList.Add( new ToolProcess_SetPlayerStats( id, Value( Values.WinCount ) ) );
				break;
			case Function.SetRating:
				tools.ProcessList.Add( new ToolProcess_SetRating( id, Value( Values.Rating ) ) );
				break;
			case Function.SetRatingPlayerInfo:
				tools.ProcessList.Add( new ToolProcess_SetRatingPlayerInfo( id, Value( Values.Rating ) ) );
				break;
			case Function.SkipTutorial:
				tools.ProcessList.Add( new ToolProcess_SkipTutorial( id ) );
				break;
			case Function.UnlockAllCards:
				tools.ProcessList.Add( new ToolProcess_UnlockAllCards( id ) );
				break;
			case Function.GiveMaxLevels:
				tools.ProcessList.Add( new ToolProcess_GiveMaxLevels( id ) );
				break;
			case Function.FlattenCardLevels:
				tools.ProcessList.Add( new ToolProcess_FlattenCardLevels( id ) );
				break;
			case Function.ResetPlayer:
				tools.ProcessList.Add( new ToolProcess_ResetPlayer( id ) );
				break;
			case Function.Promote:
				// Promote, demote and kick act at once through the manager instead of joining the
				// queue.
				tools.Promote( id );
				break;
			case Function.Demote:
				tools.Demote( id );
				break;
			case Function.KickPlayerFromClan:
				tools.KickPlayerFromClan( id );
				break;
			case Function.SetClanName:
				// The clan is taken from the current player id when the process is created, not
				// when it runs.
				tools.ProcessList.Add( new ToolProcess_SetClanName( ClanId, Label( Labels.ClanName ) ) );
				break;
			case Function.SetClanDescription:
				tools.ProcessList.Add( new ToolProcess_SetClanDescription( ClanId, Label( Labels.ClanDescription ) ) );
				break;
			case Function.TestPlayerSearch:
				tools.ProcessList.Add( new ToolProcess_TestPlayerSearch( Label( Labels.SearchTerm ) ) );
				break;
			case Function.Run:
				// Sets only the manager's flag; the queue itself is not touched here.
				tools.Running = true;
				break;
			case Function.Clear:
				tools.ProcessList.Clear();
				break;
		}
	}
}
