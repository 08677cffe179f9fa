using System.Collections.Generic;

/// <summary>
/// The arenas in order: each is entered at RatingEntry, and left downward below RatingExitBelow.
/// </summary>
public class GameData_Arena : GameData<GameData_Arena>
{
	private List<ArenaDefinition> _arenas = new List<ArenaDefinition>();

	public override string TableId()
	{
		return "Arena";
	}

	public override void Clear()
	{
		_arenas.Clear();
	}

	public override void LoadEntry()
	{
		ArenaDefinition arena = new ArenaDefinition();
		arena.ArenaIndex = _arenas.Count;
		arena.Id = GetString("Id");
		arena.ArenaArt = GetString("ArenaArt");
		arena.Available = GetBool("Available");
		arena.RatingEntry = GetInt("RatingEntry");
		arena.RatingExitBelow = GetInt("RatingExitBelow");
		arena.VictorySupplies = GetInt("VictorySupplies");
		if( _arenas.Count > 0 )
		{
			arena.ArenaBelow = _arenas[_arenas.Count - 1];
			arena.ArenaBelow.ArenaAbove = arena;
		}
		_arenas.Add(arena);
	}

	/// <summary>
	/// Null for a level outside the table.
	/// </summary>
	public ArenaDefinition GetArenaByLevel(int level)
	{
		return level >= 1 && level <= _arenas.Count ? _arenas[level - 1] : null;
	}

	/// <summary>
	/// The arena that the rating puts a player of the current arena in: up through every arena
	/// whose entry it reaches, or down through every arena whose exit it falls below.
	/// </summary>
	public int CheckArenaChange(int currentArena, int rating)
	{
		ArenaDefinition arena = GetArenaByLevel(currentArena) ?? _arenas[0];
		while( arena.ArenaAbove != null && arena.ArenaAbove.Available && rating >= arena.ArenaAbove.RatingEntry )
		{
			arena = arena.ArenaAbove;
		}
		while( arena.ArenaBelow != null && rating < arena.RatingExitBelow )
		{
			arena = arena.ArenaBelow;
		}
		return arena.ArenaLevel;
	}
}
