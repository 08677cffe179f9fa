using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The locations a player can play from, by country code, and "International" for any other.
/// </summary>
public class GameData_Location : GameData<GameData_Location>
{
	private List<PlayerLocation> _locations = new List<PlayerLocation>();
	private Geolocation_Base _geolocation;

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
	/// Finds the country that the game is played from, by the platform's geolocation, and hands
	/// its location on once found: a country the table doesn't list, or a failure, gives
	/// "International". A search under way takes the callback too.
	/// </summary>
	public void GetDefaultPlayerLocation(Action<PlayerLocation> finished)
	{
		if (_geolocation == null)
		{
			GameObject search = new GameObject("Geolocation");
			switch (Application.platform)
			{
				case RuntimePlatform.Android: _geolocation = search.AddComponent<Geolocation_Android>(); break;
				case RuntimePlatform.IPhonePlayer: _geolocation = search.AddComponent<Geolocation_IOS>(); break;
				case RuntimePlatform.PS4: _geolocation = search.AddComponent<Geolocation_PS4>(); break;
				case RuntimePlatform.XboxOne: _geolocation = search.AddComponent<Geolocation_XBO>(); break;
				default: _geolocation = search.AddComponent<Geolocation_Steam>(); break;
			}
			_geolocation.Init((callback, country) => callback(GetPlayerLocation(country) ?? GetPlayerLocation("International")),
				callback => callback(GetPlayerLocation("International")), finished);
		}
		else
		{
			_geolocation.AddResultCallback(finished);
		}
	}
}
