using System.Collections.Generic;

/// <summary>
/// The tutorials, listed by id in the Tutorials table (the battle tutorials with their scripts),
/// and the player's progress through them. The current tutorial is the first that the player has
/// not completed, once it can be started; the GUI's events reach it.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
	private class TutorialsTable : GameDataLoader
	{
		public List<TutorialDefinition> Tutorials;

		public override string TableId()
		{
			return "Tutorials";
		}

		public override void LoadEntry()
		{
			Tutorials.Add( Create( GetString( "Id" ) ) );
		}

		private static TutorialDefinition Create( string id )
		{
			switch( id )
			{
				case "Battle1": return new Tutorial_Battle1();
				case "Battle2": return new Tutorial_Battle2();
				case "Battle3": return new Tutorial_Battle3();
				case "Battle4": return new Tutorial_Battle4();
				case "Battle5": return new Tutorial_Battle5();
				default: return new TutorialDefinition( id );
			}
		}
	}

	private readonly List<TutorialDefinition> _tutorials = new List<TutorialDefinition>();

	public PlayerTutorialData PlayerData;

	public TutorialDefinition Current { get; private set; }

	public override void Init()
	{
		TutorialsTable table = new TutorialsTable();
		table.Tutorials = _tutorials;
		Singleton<GameDataManager>.Instance.Register( table );
	}

	public int NumTutorials
	{
		get { return _tutorials.Count; }
	}

	public TutorialDefinition GetDefinition( int index )
	{
		return _tutorials[index];
	}

	/// <summary>
	/// Starts the first tutorial that the player has not completed, if none is under way and it
	/// can be started.
	/// </summary>
	public void StartTutorial()
	{
		while( Current == null )
		{
			TutorialDefinition next = _tutorials.Find( tutorial => !PlayerData.GetTutorialData( tutorial.Id ).IsCompleted );
			if( next == null || !next.CanBeStarted() )
			{
				return;
			}
			Current = next;
			next.Begin();
		}
	}

	public void OnGUIEvent( string guiEvent )
	{
		if( Current != null )
		{
			Current.OnGUIEvent( guiEvent );
		}
	}

	/// <summary>
	/// Marks the player's tutorial of that id done; the current one, when it is that one, undoes
	/// what it set up and is no longer current.
	/// </summary>
	public void CompleteTutorial( string id )
	{
		PlayerTutorialData.TutorialSaveData data = PlayerData.GetTutorialData( id );
		if( data != null )
		{
			data.IsCompleted = true;
		}
		if( Current != null && Current.Id == id )
		{
			TutorialDefinition completed = Current;
			Current = null;
			completed.NotifyCompleted();
		}
	}

	/// <summary>
	/// The current tutorial undoes what it set up and is no longer current.
	/// </summary>
	public void Reset()
	{
		if( Current != null )
		{
			TutorialDefinition reset = Current;
			Current = null;
			reset.NotifyReset();
		}
	}
}
