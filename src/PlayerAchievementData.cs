/*
 * Defines load, save and reset methods whose bodies are all empty, so nothing is stored.
 */
using PlayerIOClient;


public class PlayerAchievementData
{
	public PlayerAchievementData()
	{
	}

	public void Load( DatabaseObject dbObject )
	{
	}

	public void Save( DatabaseObject dbObject )
	{ 
	}

	public void Reset()
	{
		
	}
}
