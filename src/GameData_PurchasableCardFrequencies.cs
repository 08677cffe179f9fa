using System.Collections.Generic;

/// <summary>
/// The weights of a shop slot's draw: per row a slot type, and per level an arena, with one
/// column of weight for each kind of offer, named by its Item.
/// </summary>
public class GameData_PurchasableCardFrequencies : GameData<GameData_PurchasableCardFrequencies>
{
	private List<PurchasableCardFrequencyDefinition> _frequencies = new List<PurchasableCardFrequencyDefinition>();

	public override string TableId()
	{
		return "PurchasableCardFrequencies";
	}

	public override void Clear()
	{
		_frequencies.Clear();
	}

	public override void LoadEntry()
	{
		List<PurchasableCardDefinition> offers = GameData<GameData_PurchasableCardDefinitions>.Instance.Definitions;
		PurchasableCardFrequencyDefinition frequency = new PurchasableCardFrequencyDefinition();
		frequency.ID = GetString("ID");
		frequency.FrequenciesForArenas = new PurchasableCardFrequencyDefinition.FrequenciesForArena[NumLevels];
		for (int arena = 0; arena < NumLevels; arena++)
		{
			SetParsingLevel(arena);
			PurchasableCardFrequencyDefinition.FrequenciesForArena weights = new PurchasableCardFrequencyDefinition.FrequenciesForArena();
			weights.FrequencyData = new PurchasableCardFrequencyDefinition.FrequencyDatum[offers.Count];
			for (int i = 0; i < offers.Count; i++)
			{
				weights.FrequencyData[i] = new PurchasableCardFrequencyDefinition.FrequencyDatum();
				weights.FrequencyData[i].CardDefinition = offers[i];
				weights.FrequencyData[i].Frequency = GetFloat(offers[i].Item);
			}
			frequency.FrequenciesForArenas[arena] = weights;
		}
		SetParsingLevel(0);
		_frequencies.Add(frequency);
	}

	/// <summary>
	/// Null for an unknown slot type.
	/// </summary>
	public PurchasableCardFrequencyDefinition GetFrequency(string id)
	{
		return _frequencies.Find(frequency => frequency.ID == id);
	}
}
