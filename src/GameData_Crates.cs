/*
 * Loads crate definitions: each entry gives model paths, its slot definition resolved through
 * GameData_CrateSlots, an open duration, and one CrateArenaData per parsing level with purchase
 * cost and min/max counts of supplies, premium and each rarity. For every level the display
 * minimum of a rarity is the table minimum only when the slot definition says that rarity always
 * appears at that arena, otherwise 0. The CRC is initialised once the definition is complete, and
 * crates are then looked up by Id or index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData_Crates : GameData<GameData_Crates> {

	private List<CrateDefinition> _crates = new List<CrateDefinition>();
	
	public GameData_Crates() {
		
	}
	
	public override string TableId()
	{
		return "Crates";
	}
	
	public override void Clear() {
		_crates.Clear();
	}


	//Load and construct an entry into it's definition
	public override void LoadEntry()
	{
		CrateDefinition definition = new CrateDefinition();
		
		// Config
		definition.Id = GetString("Id");
		definition.DisplayInShop = GetBool("DisplayInShop");
		definition.CreateArt = "3D/Models/"+GetString("CrateArt");
		definition.WorldModel = "3D/Models/"+GetString("WorldModel");
		// The CrateSlots table must already be loaded and contain this id; a null result makes the
		// AlwaysContains calls below throw NullReferenceException.
		definition.SlotsDefinition = GameData<GameData_CrateSlots>.Instance.GetCrateSlots(GetString("SlotDefinitions"));
		definition.OpenDuration = GetInt("OpenDuration");
		definition.CrateArenaData = new CrateArenaData[NumLevels];

		for (int i = 0; i < NumLevels; i++)
		{
			SetParsingLevel(i);

			definition.CrateArenaData[i] = new CrateArenaData();
			definition.CrateArenaData[i].PurchaseCost = GetInt("PurchaseCost");
			definition.CrateArenaData[i].SuppliesMin = GetInt("SuppliesMin");
			definition.CrateArenaData[i].SuppliesMax = GetInt("SuppliesMax");
			definition.CrateArenaData[i].PremiumMin = GetInt("PremiumMin");
			definition.CrateArenaData[i].PremiumMax = GetInt("PremiumMax");
			definition.CrateArenaData[i].CommonMin = GetInt("CommonMin");
			definition.CrateArenaData[i].CommonMax = GetInt("CommonMax");
			definition.CrateArenaData[i].RareMin = GetInt("RareMin");
			definition.CrateArenaData[i].RareMax = GetInt("RareMax");
			definition.CrateArenaData[i].EpicMin = GetInt("EpicMin");
			definition.CrateArenaData[i].EpicMax = GetInt("EpicMax");
			definition.CrateArenaData[i].LegendaryMin = GetInt("LegendaryMin");
			definition.CrateArenaData[i].LegendaryMax = GetInt("LegendaryMax");

			// Level i is 0-based but the slot queries take a 1-based arena, so i = 0 asks about
			// arena 1; a guaranteed rarity whose table minimum is 0 is logged as an error but
			// still stored.
			if (definition.SlotsDefinition.AlwaysContainsCommon(i+1)) 
			{
				definition.CrateArenaData[i].DisplayCommonMin = definition.CrateArenaData[i].CommonMin;
				if (definition.CrateArenaData[i].DisplayCommonMin == 0)
				{
					Debug.LogError("Invalid minimum number of commons on crate definition " + definition.Id + " level " + (i+1));
				}
			} else 
			{
				definition.CrateArenaData[i].DisplayCommonMin = 0;
			}

			if (definition.SlotsDefinition.AlwaysContainsRare(i+1))
			{
				definition.CrateArenaData[i].DisplayRareMin = definition.CrateArenaData[i].RareMin;
				if (definition.CrateArenaData[i].DisplayRareMin == 0)
				{
					Debug.LogError("Invalid minimum number of rares on crate definition " + definition.Id + " level " + (i+1));
				}
			} else 
			{
				definition.CrateArenaData[i].DisplayRareMin = 0;
			}

			if (definition.SlotsDefinition.AlwaysContainsEpic(i+1))
			{
				definition.CrateArenaData[i].DisplayEpicMin = definition.CrateArenaData[i].EpicMin;
				if (definition.CrateArenaData[i].DisplayEpicMin == 0)
				{
					Debug.LogError("Invalid minimum number of epics on crate definition " + definition.Id + " level " + (i+1));
				}
			} else 
			{
				definition.CrateArenaData[i].DisplayEpicMin = 0;
			}

			if (definition.SlotsDefinition.AlwaysContainsLegendary(i+1))
			{
				definition.CrateArenaData[i].DisplayLegendaryMin = definition.CrateArenaData[i].LegendaryMin;
				if (definition.CrateArenaData[i].DisplayLegendaryMin == 0)
				{
					Debug.LogError("Invalid minimum number of legendaries on crate definition " + definition.Id + " level " + (i+1));
				}
			} else 
			{
				definition.CrateArenaData[i].DisplayLegendaryMin = 0;
			}

		}
		SetParsingLevel(0);

		// Called only after every field, including the per-level data, is set.
		definition.InitialiseCRC();
		_crates.Add(definition);
	}

	public CrateDefinition GetCrate(string Id)
	{
		for (int i=0; i<_crates.Count; i++)
		{
			if (_crates[i].Id == Id)
				return _crates[i];
		}
		
		// A miss logs a warning and returns null; with duplicate ids the first loaded crate wins.
		Debug.LogWarning("Failed to find CrateDefinition " + Id);
		
		return null;
	}

	public int NumCrates
	{
		get { return _crates.Count; }
	}

	public CrateDefinition GetCrate(int index)
	{
		// Out-of-range indices make the List indexer throw ArgumentOutOfRangeException.
		return _crates[index];
	}
}
