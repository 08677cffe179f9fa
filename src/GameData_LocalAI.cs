using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Computer opponents, chosen by the player's rating or by Id.
/// </summary>
public class GameData_LocalAI : GameData<GameData_LocalAI>
{
	private List<LocalAIDefinition> _aiDefinitions = new List<LocalAIDefinition>();

	public GameData_LocalAI()
	{
		
	}
	
	public override string TableId()
	{
		return "LocalAI";
	}
	
	public override void Clear()
	{
		_aiDefinitions.Clear();
	}
	
	//Load and construct an entry into it's definition
	public override void LoadEntry()
	{
		LocalAIDefinition definition = new LocalAIDefinition();
		definition.Id = GetString("Ident");
		definition.Arena = GetInt("Arena");
		definition.PlayerLevel = GetInt("PlayerLevel");

		definition.DisplayRating = GetInt("DisplayRating");
		definition.DisplayId = StringUID.GenerateUID(GetString("DisplayName"));
		definition.RatingRangeStart = GetInt("RatingStart");
		definition.RatingRangeEnd = GetInt("RatingEnd");

		// Images get the "UI/Source/AIProfiles/" prefix.
		definition.ImagePath = "UI/Source/AIProfiles/" + GetString("Image");

		//multipliers from spreadsheed are supposed to be between 0 and 1
		definition.PlayerCommandPointMultiplier = GetFixedFloat("PlayerCommandPointMultiplier");
		definition.PlayerHealthScaleMultiplier = GetFixedFloat("PlayerHealthMultiplier");
		definition.AICommandPointMultiplier = GetFixedFloat("AICommandPointMultiplier");
		definition.AIHealthScaleMultiplier = GetFixedFloat("AIHealthMultiplier");

		// Cards must be loaded first, or every card id is logged as invalid. Invalid ids are still
		// stored.
		if (HasValue("Card"))
		{
			definition.Cards = new string[NumLevels];
			definition.CardLevels = new int[NumLevels];

			for (int i = 0; i < NumLevels; i++)
			{
				SetParsingLevel(i);
				definition.Cards[i] = GetString("Card");
				if (GameData<GameData_Cards>.Instance.GetCard(definition.Cards[i]) == null)
				{
					Debug.LogError("Invalid Card Id " + definition.Cards[i] + " in AI definition " + definition.Id);
				}
				definition.CardLevels[i] = GetInt("Level");
			}
		}

		// Resets the level so HasValue checks level 0 and not the last level parsed.
		SetParsingLevel(0);
		if (HasValue("ForcedCardOrder"))
		{
			definition.ForcedCardOrder = new int[NumLevels];
			for (int i = 0; i < NumLevels; i++)
			{
				SetParsingLevel(i);
				// Stores the inverse, ForcedCardOrder[order] = level. Orders 2,0,1 on levels 0,1,2
				// give [1,2,0]. An order outside 0..NumLevels-1 throws, and a duplicate overwrites
				// the earlier level.
				definition.ForcedCardOrder[GetInt("ForcedCardOrder")] = i;
			}

			// Verify all orders are unique, include 0 and are all in range.
			for (int i = 0; i < NumLevels; i++)
			{
				// Unset slots stay 0, so a missing order also shows up as an extra match for level
				// 0. Errors are only logged, and the definition is still added.
				int matches = 0;
				for (int j = 0; j < NumLevels; j++)
				{
					if (definition.ForcedCardOrder[j] == i)
					{
						matches++;
					}
				}

				if (matches != 1)
				{
					if (matches > 1)
					{
						Debug.LogError("Invalid Forced Card Orders - too many of " + i + " in AI definition " + definition.Id);
					}
					else
					{
						Debug.LogError ("Invalid Forced Card Orders - no entry for " + i + " in AI definition " + definition.Id);
					}
				}
			}
		}
		SetParsingLevel(0);

		_aiDefinitions.Add(definition);
	}

	//should return a random AI based on Player rating
	public LocalAIDefinition GetRandomOpponent(Player player)
	{
		int playerRating = player.PlayerRating.RatingValue;
		List<LocalAIDefinition> availableAIs = new List<LocalAIDefinition>();

		LocalAIDefinition anyOpp = null;

		for (int i = 0; i < _aiDefinitions.Count; ++i)
		{
			// Both ends of the range are inclusive. All matching opponents are equally likely.
			if (_aiDefinitions[i].RatingRangeStart <= playerRating && _aiDefinitions[i].RatingRangeEnd >= playerRating)
			{
				availableAIs.Add(_aiDefinitions[i]);
			}
			// The fallback is the highest RatingRangeEnd. The strict < keeps the earliest opponent
			// on a tie.
			if (anyOpp == null || anyOpp.RatingRangeEnd < _aiDefinitions[i].RatingRangeEnd) //grab a high rating fallback as well while looping (Unhandled case for first battle)
			{
				anyOpp = _aiDefinitions[i];
			}
		}
		if (availableAIs.Count == 0) //unhandled edge case..
		{
			// With no definitions at all, anyOpp is null and null is returned.
			availableAIs.Add(anyOpp); //at least give them some opponent instead of crashing at battle time
		}

		// The int overload of Random.Range excludes its maximum, giving 0..Count-1.
		return availableAIs[UnityEngine.Random.Range(0, availableAIs.Count)];
	}

	public LocalAIDefinition GetOpponent(string opponentId)
	{
		for (int i = 0; i < _aiDefinitions.Count; ++i)
		{
			if (_aiDefinitions[i].Id == opponentId)
			{
				return _aiDefinitions[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first opponent in load order whose range starts at 0 or above. Throws when no
	/// opponents are loaded.
	/// </summary>
	public LocalAIDefinition GetFirstOpponent()
	{
		for (int i = 0; i < _aiDefinitions.Count; ++i)
		{
			// we prefer an opponent whose rating range starts at zero or above
			if (_aiDefinitions[i].RatingRangeStart >= 0)
			{
				return _aiDefinitions[i];
			}
		}

		// otherwise we default to the first item of the list
		return _aiDefinitions[0];
	}
}
