/*
 * Loads crate slot definitions, each holding one CrateSlotProbability per parsing level with slot,
 * currency and rarity chances and an optional forced card, and looks them up by Id; the crate
 * table resolves its SlotDefinitions through GetCrateSlots, so this table has to be loaded first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData_CrateSlots : GameData<GameData_CrateSlots> {
	private List<CrateSlotsDefinition> _definitions = new List<CrateSlotsDefinition>();
	
	public GameData_CrateSlots() {
		
	}
	
	public override string TableId()
	{
		return "CrateSlots";
	}
	
	public override void Clear() {
		_definitions.Clear();
	}
	
	//Load and construct an entry into it's definition
	public override void LoadEntry()
	{
		CrateSlotsDefinition definition = new CrateSlotsDefinition();
		// Config
		definition.Id = GetString("Id");
		definition.CrateRewardDefinitions = new CrateSlotProbability[NumLevels];

		for (int i = 0; i < NumLevels; i++)
		{
			SetParsingLevel(i);
			
			definition.CrateRewardDefinitions[i] = new CrateSlotProbability();
			// A missing Arena value is stored as -1.
			definition.CrateRewardDefinitions[i].Arena = GetInt("Arena", -1);
			definition.CrateRewardDefinitions[i].SlotChance = GetFloat("SlotChance");
			definition.CrateRewardDefinitions[i].SuppliesChance = GetFloat("SuppliesChance");
			definition.CrateRewardDefinitions[i].PremiumChance = GetFloat("PremiumChance");
			definition.CrateRewardDefinitions[i].CommonChance = GetFloat("CommonChance");
			definition.CrateRewardDefinitions[i].RareChance = GetFloat("RareChance");
			definition.CrateRewardDefinitions[i].EpicChance = GetFloat("EpicChance");
			definition.CrateRewardDefinitions[i].LegendaryChance = GetFloat("LegendaryChance");

			// Forced card fields are read only on levels that have a ForcedCardId, leaving the
			// others at their defaults.
			if (HasValue("ForcedCardId"))
			{
				definition.CrateRewardDefinitions[i].ForcedCardId = GetString("ForcedCardId");
				definition.CrateRewardDefinitions[i].ForcedCardCount = GetInt("ForcedCardCount");
			}
		}
		// Returns the parser to level 0 so later reads are not left on the last level.
		SetParsingLevel(0);
		
		_definitions.Add(definition);
	}
	
	public CrateSlotsDefinition GetCrateSlots(string Id)
	{
		for (int i=0; i<_definitions.Count; i++)
		{
			if (_definitions[i].Id == Id)
				return _definitions[i];
		}
		
		// A miss logs a warning and returns null; with duplicate ids the first loaded definition
		// wins.
		Debug.LogWarning("Failed to find CrateSlotsDefinition " + Id);
		
		return null;
	}
}
