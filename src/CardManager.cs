/*
 * Builds lists of Card objects from the game's card definitions and draws random cards from such a
 * list by rarity. GetStartingCards gives the initial collection, GetCardsUptoArena gives the pool
 * of candidates for chest rewards, and GetRandomCard takes one card out of that pool per call,
 * removing it from the list so later calls on the same list cannot return it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManager : Singleton<CardManager>
{
	public Card[] GetStartingCards()
	{
		List<Card> cards = new List<Card>();

		for (int i = 0; i < GameData<GameData_Cards>.Instance.NumCards; ++i)
		{
			EntityDefinition card = GameData<GameData_Cards>.Instance.GetCard(i);

			if (card.ArenaUnlockDefinition != null)
			{
				if (card.ArenaUnlockDefinition.StartingCardCount > 0)
				{
					// Each starting card carries its configured count; definitions without an
					// unlock definition or with a count of zero or less are left out.
					cards.Add(new Card(card.Id, card.ArenaUnlockDefinition.StartingCardCount));
				}
			}
		}

		return cards.ToArray();
	}

	public List<Card> GetCardsUptoArena(int arenaLevel)
	{
		//Used for generating chest rewards
		List<Card> cards = new List<Card>();

		for (int i = 0; i < GameData<GameData_Cards>.Instance.NumCards; ++i)
		{
			EntityDefinition card = GameData<GameData_Cards>.Instance.GetCard(i);

			if (card.ArenaUnlockDefinition != null)
			{
				// An Arena of -1 is excluded even though it would pass the first test.
				if (card.ArenaUnlockDefinition.Arena <= arenaLevel && card.ArenaUnlockDefinition.Arena != -1 && !card.IsTimeLocked) //we don't want to unlock time card as rewards
				{
					cards.Add(new Card(card.Id, 1));
				}
			}
		}

		return cards;
	}

	/// <summary>
	/// probabilityOfLowestCard is a percentage from 0 to 100 of favouring the cards of this rarity
	/// the player has received fewest of from chests. With cards A, B and C of the rarity and chest
	/// counts 3, 0 and 0, the lowest is 0 with two matches; if the roll lands at or below the
	/// percentage only B and C are candidates, otherwise all three are.
	/// </summary>
	public static Card GetRandomCard(List<Card> availableCards, RarityDefinition.RarityType type, float probabilityOfLowestCard = 0f)
	{
		int cardsOfType = 0;
		int numOfLowest = 0;
		int playerCardsLowest = int.MaxValue;
		Card lowestCardsFound = null;

		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;

		//Find out how many cards we have that pass our tests
		for (int i = 0; i < availableCards.Count; ++i)
		{
			if (availableCards[i].CardDefinition.RarityDefinition.Rarity == type)
			{
				++cardsOfType;

				// Cards the player does not own count as zero received.
				Card playerCard = player.GetOwnedCard(availableCards[i].Id);
				int numberOfCards = 0;

				if (playerCard != null)
				{
					numberOfCards = playerCard.Statistics.RecievedFromChests;
				}

				if (numberOfCards < playerCardsLowest)
				{
					playerCardsLowest = numberOfCards;
					numOfLowest = 1;
				}
				else if (numberOfCards == playerCardsLowest)
				{
					++numOfLowest;
				}
			}
		}

		bool selectSpecificRarity = false;
		if (numOfLowest > 0 && probabilityOfLowestCard > 0.0f)
		{
			selectSpecificRarity = Random.Range(0.0f, 100.0f) <= probabilityOfLowestCard;
		}

		if (selectSpecificRarity)
		{
			cardsOfType = numOfLowest;
		}

		//If there are no cards of this rarity, default to a lower rarity
		if (cardsOfType == 0)
		{
			// Below Common nothing is left to pick.
			if (type == RarityDefinition.RarityType.Common)
			{
				return null;
			}

			// Steps down one enum value and retries with the same list and percentage.
			return GetRandomCard(availableCards, (RarityDefinition.RarityType)((int)type - 1), probabilityOfLowestCard);
		}

		// Random.Range with ints excludes the upper bound, so randomFinal is an index from 0 to
		// cardsOfType - 1 among the matching cards, counted in list order by the loop below.
		int randomFinal = Random.Range(0, cardsOfType);
		cardsOfType = 0;

		for (int i = 0; i < availableCards.Count; ++i)
		{
			if (availableCards[i].CardDefinition.RarityDefinition.Rarity == type)
			{
				if (selectSpecificRarity)
				{
					Card playerCard = player.GetOwnedCard(availableCards[i].Id);
					int numberOfCards = 0;

					if (playerCard != null)
					{
						numberOfCards = playerCard.Statistics.RecievedFromChests;
					}

					if (numberOfCards == playerCardsLowest)
					{
						if (cardsOfType == randomFinal)
						{
							lowestCardsFound = availableCards[i];

							availableCards.RemoveAt(i);
							break;
						}
						++cardsOfType;
					}
				}
				else
				{
					if (cardsOfType == randomFinal)
					{
						lowestCardsFound = availableCards[i];

						availableCards.RemoveAt(i);
						break;
					}
					++cardsOfType;
				}
			}
		}

		return lowestCardsFound;
	}
}
