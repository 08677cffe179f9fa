using System.Collections.Generic;

/// <summary>
/// The tutorials, listed by id in the Tutorials table, and the player's progress through them.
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
			Tutorials.Add( new TutorialDefinition( GetString( "Id" ) ) );
		}
	}

	private readonly List<TutorialDefinition> _tutorials = new List<TutorialDefinition>();

	public PlayerTutorialData PlayerData;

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
	/// Marks the player's tutorial of that id done.
	/// </summary>
	public void CompleteTutorial( string id )
	{
		PlayerTutorialData.TutorialSaveData data = PlayerData.GetTutorialData( id );
		if( data != null )
		{
			data.IsCompleted = true;
		}
	}
}
