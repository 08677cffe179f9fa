/*
 * Backs a level-up screen with labels for the current and previous player level. It also builds
 * two stat lists, one for the crown tower (the warship list) and one for the plain tower.
 * GetListValue returns each list's count and rebuilds both lists when needed, and GetListObject
 * hands out entries by index, so the UI must read a count before an entry. All data comes from the
 * local default player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIPlayerLevelup : UIMappings
{
	public const string MappingCategory = "PlayerLevelup";

	private static readonly int _sCurrentLevelId = StringUID.GenerateUID("PlayerLevelup_CurrentLevel");
	private static readonly int _sPreviousLevelId = StringUID.GenerateUID("PlayerLevelup_PreviousLevel");
	private List<GUICardStat> _warshipStats = new List<GUICardStat>();
	private List<GUICardStat> _towerStats = new List<GUICardStat>();
	/// <summary>
	/// Level the lists were last built for; when the player's level differs, the lists are rebuilt.
	/// </summary>
	private int _statsLevel = 0;

	#region public Methods
	public static void RegisterUIMappings()
	{
		GUIPlayerLevelup mapping = new GUIPlayerLevelup();
		mapping.RegisterMappings(MappingCategory);
	}
	
	public GUIPlayerLevelup()
	{
		AddLabels(typeof(Labels), GetLabel);
		AddObjects(typeof(Lists), GetListObject);
		// Values are registered with the Lists enum, so each value id yields that list's count.
		AddValues(typeof(Lists), GetListValue);
	}
	#endregion
	
	#region internal Methods
	private enum Functions : int
	{
		SaveLevelup = 0
	}

	private Single GetListValue(Int32 id)
	{
		// The lists are built lazily on the first count query, and again once the player's level
		// has changed. A tower with no displayed stats leaves the list empty, so Setup runs again
		// on every query.
		if(_towerStats.Count == 0 || _statsLevel != Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.Level)
		{
			Setup();
		}
		float retValue = 0f;
		switch ((Lists)id)
		{
		case Lists.TowerInfo:
			retValue = _towerStats.Count;
			break;
		case Lists.WarshipInfo:
			retValue = _warshipStats.Count;
			break;
		}
		return retValue;
	}

	private enum Lists : int
	{
		TowerInfo,
		WarshipInfo
	}
	
	private UIObjectInterface GetListObject(Int32 id, Int32 index)
	{
		UIObjectInterface retObject = null;
		switch ((Lists)id)
		{
		case Lists.TowerInfo:
			// The index is not range-checked, so it must be below the count GetListValue returned.
			retObject = _towerStats[index];
			break;
		case Lists.WarshipInfo:
			retObject = _warshipStats[index];
			break;
		}
		return retObject;
	}

	private enum Labels : int
	{
		CurrentLevel = 0,
		PreviousLevel
	}

	private string GetLabel(Int32 id)
	{
		string retVal = string.Empty;
		switch ((Labels)id)
		{
		case Labels.CurrentLevel:
			retVal = GUIString.FormatString(_sCurrentLevelId, Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.Level.ToString());
			break;
		case Labels.PreviousLevel:
			// At Level 1 this label shows 0.
			retVal = GUIString.FormatString(_sPreviousLevelId, (Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.Level -1).ToString());
			break;
		}
		return retVal;
	}

	private void Setup()
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		// Recorded before building, so GetListValue can detect a later level change.
		_statsLevel = player.PlayerInfo.Level;

		// Setup warship stats
		EntityDefinition warship = GameData<GameData_Towers>.Instance.GetTower("CrownTower");
		// Stats are built for level - 1, so a Level 5 player gets level 4 stats.
		BuildStatList(warship, player.PlayerInfo.Level - 1, ref _warshipStats);

		// Setup tower stats
		EntityDefinition tower = GameData<GameData_Towers>.Instance.GetTower("Tower");
		BuildStatList(tower, player.PlayerInfo.Level - 1, ref _towerStats);
	}

	private void BuildStatList(EntityDefinition definition, int level, ref List<GUICardStat> stats)
	{
		// Clearing first means a rebuild never appends duplicates. A missing
		// StatsDisplayDefinition or StatsDisplay leaves the list empty.
		stats.Clear();
		if (definition.StatsDisplayDefinition != null)
		{
			CardStatDisplay statDisplay = definition.StatsDisplayDefinition.StatsDisplay;
			if (statDisplay != null)
			{
				for (int i = 0; i < statDisplay.DisplayedStats.Count; ++i)
				{
					// One GUICardStat per displayed stat, in the display definition's order.
					stats.Add(new GUICardStat(statDisplay.DisplayedStats[i], definition, level, true));
				}
			}
		}
	}
	#endregion
}
