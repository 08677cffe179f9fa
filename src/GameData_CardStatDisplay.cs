using System;
using System.Collections.Generic;

/// <summary>
/// The stat lists that cards name in their StatsDisplay column: per row an id and its stats.
/// </summary>
public class GameData_CardStatDisplay : GameData<GameData_CardStatDisplay>
{
	private Dictionary<string, CardStatDisplay> _displays = new Dictionary<string, CardStatDisplay>();

	public override string TableId()
	{
		return "CardStatDisplay";
	}

	public override void Clear()
	{
		_displays.Clear();
	}

	public override void LoadEntry()
	{
		CardStatDisplay display = new CardStatDisplay();
		foreach( string stat in GetString("Stats").Split(new char[] { '[', ']', '"', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries) )
		{
			CardStatDisplay.DisplayedStat entry = new CardStatDisplay.DisplayedStat();
			entry.Type = (CardStat.StatType)Enum.Parse(typeof(CardStat.StatType), stat);
			display.DisplayedStats.Add(entry);
		}
		_displays[GetString("Id")] = display;
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public CardStatDisplay GetDisplay(string id)
	{
		CardStatDisplay display;
		return _displays.TryGetValue(id, out display) ? display : null;
	}
}
