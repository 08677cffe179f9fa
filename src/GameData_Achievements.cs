/*
 * Reads each row of the Achievements table into a definition, kept in table order, which callers
 * walk by count and 0-based index.
 */
using System.Collections.Generic;

/// <summary>
/// The achievements: each a target in one of the player's stats.
/// </summary>
public class GameData_Achievements : GameData<GameData_Achievements>
{
	private List<AchievementDefinition> _definitions = new List<AchievementDefinition>();

	public override string TableId()
	{
		return "Achievements";
	}

	public override void Clear()
	{
		// Load calls this before reading, so reloading the table replaces the list instead of
		// appending to it.
		_definitions.Clear();
	}

	public override void LoadEntry()
	{
		AchievementDefinition definition = new AchievementDefinition();
		definition.Id = GetString("Id");
		definition.GooglePlayId = GetString("GooglePlayId");
		definition.Stat = GetString("Stat");
		// A missing or empty Target reads as 0.
		definition.Target = GetInt("Target");
		_definitions.Add(definition);
	}

	public int NumAchievementDefinitions
	{
		get { return _definitions.Count; }
	}

	public AchievementDefinition GetAchievementDefinition(int index)
	{
		return _definitions[index];
	}
}
