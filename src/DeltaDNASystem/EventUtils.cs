/*
 * Turns platforms, decks and card collections into analytics parameters. AddDeck and AddCollection
 * read cards from players. CompressDeck and CompressOwnedCards copy each card's analytics id and
 * level into reused static arrays, and CompressCards sorts those by id and writes them as
 * comma-bounded lists into two static StringBuilders. The arrays and builders are shared by every
 * call.
 */
using System;
using System.Text;
using DeltaDNA;
using UnityEngine;

namespace DeltaDNASystem
{
	public class EventUtils
	{
		/// <summary>
		/// Maps the platform enum to the analytics platform string; any value not listed is
		/// reported as UNKNOWN.
		/// </summary>
		public static string DrPlatformToDDNAPlatform(DrPlatform.DrPlatformType platform)
		{
			string result = string.Empty;

			switch (platform)
			{
				case DrPlatform.DrPlatformType.PS4:
					result = "PS4";
					break;
				case DrPlatform.DrPlatformType.Steam:
					result = "STEAM_PC";
					break;
				case DrPlatform.DrPlatformType.Amazon:
					result = "AMAZON";
					break;
				case DrPlatform.DrPlatformType.Google:
					result = "GOOGLE";
					break;
				case DrPlatform.DrPlatformType.iOS:
					result = "IOS";
					break;
				case DrPlatform.DrPlatformType.Yahoo:
					result = "YAHOO";
					break;
				case DrPlatform.DrPlatformType.XBOXONE:
					result = "XBOXONE";
					break;
				default:
					result = "UNKNOWN";
					break;
			}

			return result;
		}

		/// <summary>
		/// Opponent deck and card levels, plus the opponent's level and rating when present, are
		/// added only for a Ready opponent. The default player's deck is always added.
		/// </summary>
		public static GameEvent AddDeck(GameEvent eventBuilder, Player opponentPlayer = null)
		{
			if (opponentPlayer != null && opponentPlayer.Ready)
			{
				string resultCards;
				string resultLevels;
				CompressDeck(opponentPlayer.CurrentDeck, out resultCards, out resultLevels);
				eventBuilder.AddParam("opponentDeck", resultCards);
				eventBuilder.AddParam("opponentCardLevel", resultLevels);
				if (opponentPlayer.PlayerInfo != null)
				{
					eventBuilder.AddParam("opponentLevel", opponentPlayer.PlayerInfo.Level);
				}
				if (opponentPlayer.PlayerRating != null)
				{
					eventBuilder.AddParam("opponentScore", opponentPlayer.PlayerRating.RatingValue);
				}
			}
			string playerCards;
			string playerLevels;
			CompressDeck(Singleton<PlayerManager>.Instance.DefaultPlayer.CurrentDeck, out playerCards, out playerLevels);
			eventBuilder.AddParam("playerDeck", playerCards);
			eventBuilder.AddParam("playerCardLevel", playerLevels);
			return eventBuilder;
		}

		/// <summary>
		/// Unlike AddDeck, the opponent only needs to be non-null. The default player's collection
		/// is skipped when there is no default player.
		/// </summary>
		public static GameEvent AddCollection(GameEvent eventBuilder, Player opponentPlayer = null)
		{
			if (opponentPlayer != null)
			{
				string resultCards;
				string resultLevels;
				CompressOwnedCards(opponentPlayer, out resultCards, out resultLevels);
				eventBuilder.AddParam("opponentCollection", resultCards);
				eventBuilder.AddParam("opponentCollectionLevel", resultLevels);
			}
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null)
			{
				string playerCards;
				string playerLevels;
				CompressOwnedCards(Singleton<PlayerManager>.Instance.DefaultPlayer, out playerCards, out playerLevels);
				eventBuilder.AddParam("playerCollection", playerCards);
				eventBuilder.AddParam("playerCollectionLevel", playerLevels);
			}
			return eventBuilder;
		}

		static StringBuilder sbCards = new StringBuilder(512);
		static StringBuilder sbLevels = new StringBuilder(512);
		static CardEntry[] _sDeckEntries = null;
		static CardEntry[] _sOwnedEntries = null;

		public static void CompressDeck(Deck deck, out string resultCards, out string resultLevels)
		{
			int numDeckCards = deck.GetNumCards();

			// The shared array is reallocated only when the card count changes. Every slot is
			// overwritten below, so nothing from a previous call survives.
			if (_sDeckEntries == null || _sDeckEntries.Length != numDeckCards)
			{
				_sDeckEntries = new CardEntry[numDeckCards];
			}

			for (int i = 0; i < numDeckCards; i++)
			{
				Card card = deck.GetCard(i);
				_sDeckEntries[i].id = card.CardDefinition.AnalyticsId;
				_sDeckEntries[i].level = card.Level;
			}

			CompressCards(_sDeckEntries, out resultCards, out resultLevels);
		}

		public static void CompressOwnedCards(Player player, out string resultCards, out string resultLevels)
		{
			int numOwnedCards = player.NumOwnedCards;

			if (_sOwnedEntries == null || _sOwnedEntries.Length != numOwnedCards)
			{
				_sOwnedEntries = new CardEntry[numOwnedCards];
			}

			for (int i = 0; i < numOwnedCards; i++)
			{
				Card card = player.GetOwnedCard(i);
				_sOwnedEntries[i].id = card.CardDefinition.AnalyticsId;
				_sOwnedEntries[i].level = card.Level;
			}

			CompressCards(_sOwnedEntries, out resultCards, out resultLevels);
		}

		static void CompressCards(CardEntry[] cards, out string resultCards, out string resultLevels)
		{
			// Sorts the shared array in place by ascending id. Each value is preceded by a comma
			// and one more comma closes the list: ids 7 and 3 with levels 2 and 5 give ",3,7," and
			// ",5,2,", while an empty list gives a single comma for both.
			Array.Sort(cards, CardEntry.CompareEntry);

			sbCards.Length = 0;
			sbLevels.Length = 0;

			for (int i = 0; i < cards.Length; i++)
			{
				sbCards.Append(",");
				sbLevels.Append(",");
				sbCards.Append(cards[i].id);
				sbLevels.Append(cards[i].level);
			}
			sbCards.Append(",");
			sbLevels.Append(",");

			resultCards = sbCards.ToString();
			resultLevels = sbLevels.ToString();
		}

		/// <summary>
		/// Pairs an analytics id with a card level. Ordering uses only the id, so entries with
		/// equal ids have no defined relative order after sorting.
		/// </summary>
		struct CardEntry
		{
			public int id;
			public int level;

			public static int CompareEntry(CardEntry a, CardEntry b)
			{
				return a.id - b.id;
			}
		}
	}
}
