using System;
using System.Collections.Generic;

/// <summary>
/// The locations a player can play from. The first row is the default.
/// </summary>
public class GameData_Location : GameData<GameData_Location>
{
	private List<PlayerLocation> _locations = new List<PlayerLocation>();

	public override string TableId()
	{
		return "Location";
	}

	public override void Clear()
	{
		_locations.Clear();
	}

	public override void LoadEntry()
	{
		PlayerLocation location = new PlayerLocation();
		location.Id = GetString("Id");
		location.DisplayName = GetString("DisplayName");
		_locations.Add(location);
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public PlayerLocation GetPlayerLocation(string id)
	{
		return _locations.Find(location => location.Id == id);
	}

	/// <summary>
	/// Hands the default location to the callback; null when the table is empty.
	/// </summary>
	public void GetDefaultPlayerLocation(Action<PlayerLocation> finished)
	{
		finished(_locations.Count > 0 ? _locations[0] : null);
	}
}
