using System.Collections.Generic;

/// <summary>
/// The tutorials, and the player's progress through them.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
	private readonly List<TutorialDefinition> _tutorials = new List<TutorialDefinition>();

	public PlayerTutorialData PlayerData;

	public int NumTutorials
	{
		get { return _tutorials.Count; }
	}

	public TutorialDefinition GetDefinition( int index )
	{
		return _tutorials[index];
	}
}
