using UnityEngine;

using PlayerIOClient;

/// <summary>
/// An owned card: id, stored level, count, statistics, and the definition looked up by id.
/// </summary>
public class Card
{
	public readonly string Id;
	public CardStatistics Statistics = new CardStatistics();
	
	private int _level;
	private int _numberOfCards;
	private EntityDefinition _definition;

	public Card(DatabaseObject cardData)
	{
		Id = cardData.GetString("Id");
		Level = cardData.GetInt("Level");
		// Count defaults to 0 when the field is absent.
		_numberOfCards = cardData.GetInt("Count", 0);
		Statistics.Load(cardData.GetObjectOrEmpty("Statistics"));

		_definition = GameData<GameData_Cards>.Instance.GetCard(Id);
	}

	public Card(string id, int numberOfCards = 0)
	{
		Id = id;
		Level = 1;
		_numberOfCards = numberOfCards;

		_definition = GameData<GameData_Cards>.Instance.GetCard(Id);
	}

	public void Save(DatabaseObject cardData)
	{
		cardData.Set("Id", Id);
		// Saves the stored _level, not the friendly-match-capped Level.
		cardData.Set("Level", _level);
		cardData.Set("Count", NumberOfCards);
		Statistics.Save(cardData.GetObjectOrAdd("Statistics"));
	}

	/// <summary>
	/// Adds cards to the players collection and records it in the statistics
	/// </summary>
	/// <returns>The overflow</returns>
	public int AddCards(int count, CardStatistics.CardSource source)
	{
		int overflow = 0;
		// Capacity is read before the add. Statistics record the full count, including any
		// overflow that gets cut off.
		int totalCapacity = GetTotalCardCapacity();

		_numberOfCards += count;
		Statistics.Recieved(count, source);

		if (_numberOfCards > totalCapacity)
		{
			overflow = _numberOfCards - totalCapacity;
			_numberOfCards = totalCapacity;
		}

		return overflow;
	}

	/// <summary>
	/// Capacity is the sum of CardsRequired from the current Level up, plus ExtraStorage. For
	/// example, Level 3 of 5 with [3]=10, [4]=20 and ExtraStorage 50 gives 80. At max level only
	/// ExtraStorage counts.
	/// </summary>
	private int GetTotalCardCapacity()
	{
		RarityUpgradeDefinition rarityDef = CardDefinition.RarityDefinition.RarityUpgradeDefinition;
		int totalCapacity = 0;

		if (Level < rarityDef.UpgradeLevels.Length)
		{
			for (int i = Level; i < rarityDef.UpgradeLevels.Length; ++i)
			{
				totalCapacity += rarityDef.UpgradeLevels[i].CardsRequired;
			}
		}

		totalCapacity += rarityDef.ExtraStorage;

		return totalCapacity;
	}

	/// <summary>
	/// Removes cards from the player collection and records it in the statistics
	/// </summary>
	public void UseCards(int count, CardStatistics.CardGiven reason)
	{
		// The count is not clamped here.
		_numberOfCards -= count;
		Statistics.Used(count, reason);
	}

	/// <summary>
	/// Convenience method for setting the number of cards when its not necessary to record that change in statistics, like client only reads are done.
	/// </summary>
	public void SetNonPlayerNumberOfCards(int count)
	{
		_numberOfCards = count;
	}
	
	public virtual int Level
	{
		get
		{
			// In friendly matches the level is capped per rarity; the stored value is left
			// unchanged.
			if(Singleton<BattleManager>.Instance.FriendlyMatch)
			{
				int cardFriendlyCap = GameData<GameData_Clan>.Instance.GetCardFriendlyCap(CardDefinition.RarityDefinition.Rarity);
				if(_level>cardFriendlyCap)
				{
					return cardFriendlyCap;
				}
			}
			return _level;
		}
		set
		{
			_level = value;
		}
	}

	/// <summary>
	/// Does the card have enough dupes in the player collection to upgrade again
	/// </summary>
	public virtual bool CanUpgrade
	{
		get
		{
			RarityUpgradeDefinition rarityDef = CardDefinition.RarityDefinition.RarityUpgradeDefinition;

			// UpgradeLevels[Level] holds the requirement for the next upgrade. The Level check
			// comes first so the index stays in range.
			return Level < rarityDef.UpgradeLevels.Length && NumberOfCards >= rarityDef.UpgradeLevels[Level].CardsRequired;
		}
	}

	public virtual int NumberOfCards
	{
		get
		{
			return _numberOfCards;
		}
	}

	public EntityDefinition CardDefinition
	{
		get
		{
			return _definition;
		}
	}
}
