using System.Collections.Generic;

/// <summary>
/// The XP that each player level needs before the next one: row i is level i + 1.
/// </summary>
public class GameData_PlayerXP : GameData<GameData_PlayerXP>
{
	private List<int> _maxXP = new List<int>();

	public override string TableId()
	{
		return "PlayerXP";
	}

	public override void Clear()
	{
		_maxXP.Clear();
	}

	public override void LoadEntry()
	{
		_maxXP.Add(GetInt("MaxXP"));
	}

	public int GetNumLevels()
	{
		return _maxXP.Count;
	}

	/// <summary>
	/// The XP at which a player reaches the next level, for the 0-based index of their level:
	/// index 0 is level 1.
	/// </summary>
	public int GetMaxXP(int levelIndex)
	{
		return _maxXP[levelIndex];
	}
}
