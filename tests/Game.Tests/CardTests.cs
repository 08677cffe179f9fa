/*
 * Exercises a player's cards. It adds cards from chests, with discovery, source counts and the
 * copy cap, then donates some and upgrades through the card tile. It also checks the level cap in
 * friendly matches. The card tile and the information screen are read for their labels, states and
 * list values, and every card in the collection must show a name and description.
 */
using System;
using Xunit;

public class CardTests
{
	[Fact]
	public void CardsAreAddedDonatedUpgradedAndCappedInFriendlies()
	{
		Player player = TestGame.LoadPlayer("cards-" + Guid.NewGuid().ToString("N"));

		// A new card is discovered, and its source is counted.
		player.AddCards("Bunker", 2, CardStatistics.CardSource.Chest);
		Card bunker = player.GetOwnedCard("Bunker");
		Assert.Same(bunker, GUICardDiscoveryManager.Instance.LastDiscovered);
		Assert.True(GUIHelper.IsUIVisble("CardUnlock"));
		Assert.Equal(2, bunker.Statistics.RecievedFromChests);

		// A common at level 1 holds 4 + 10 + 20 + 50 = 84 copies; the rest come back as extra.
		Card infantry = player.GetOwnedCard("Infantry");
		// Adding 100 gives back 19 extra, so 81 were kept; with a cap of 84, the player already
		// held 3.
		Assert.Equal(19, player.AddCards("Infantry", 100, CardStatistics.CardSource.Chest));
		Assert.Equal(84, infantry.NumberOfCards);

		// Donating 4 copies takes the count from 84 to 80.
		player.DonatedCards("Infantry", 4);
		Assert.Equal(80, infantry.NumberOfCards);

		// Upgrading from the card's tile spends its cards and supplies and gives XP.
		GUICard tile = new GUICard { Card = infantry };
		// The upgrade runs through the tile's function, as a tap on the screen would.
		tile.ExecuteFunction("UpgradeCard");
		Assert.Equal(2, infantry.Level);
		// The upgrade used 4 copies, taking the count from 80 to 76.
		Assert.Equal(76, infantry.NumberOfCards);
		Assert.Equal(480, player.Currency.Supplies);
		Assert.Equal(5, player.PlayerInfo.XP);

		infantry.Level = 12;
		Singleton<BattleManager>.Instance.FriendlyMatch = true;
		// A level of 12 reads as 9 during a friendly match and as 12 again afterwards, so the
		// stored level is kept.
		Assert.Equal(9, infantry.Level);
		Singleton<BattleManager>.Instance.FriendlyMatch = false;
		Assert.Equal(12, infantry.Level);
	}

	[Fact]
	public void TheCardTileAndInformationShowTheCard()
	{
		Player player = TestGame.LoadPlayer("tile-" + Guid.NewGuid().ToString("N"));
		GUICard tile = new GUICard { Card = player.GetOwnedCard("Tank") };
		Assert.Equal(string.Empty, tile.GetLabel("RevealSound"));
		Assert.Equal("Tank", tile.GetLabel("Name"));
		Assert.Equal("Rare", tile.GetState("Rarity"));
		Assert.Equal("Disabled", tile.GetState("CanUpgrade"));
		Assert.Equal(0.25f, tile.GetValue("CardCountProgress"));

		tile.ExecuteFunction("SelectCard");
		Assert.Same(tile, GUIPlayerDeck.Instance.SelectedCard);

		tile.ExecuteFunction("ShowInfo");
		GUICardInformation information = GUICardInformation.Instance;
		Assert.Same(tile, information.GetObject("SelectedCard", 0));
		Assert.Equal("Armoured", information.GetLabel("Armoured"));
		// A list name given to GetValue returns its number of entries; here the unit has 5 stat
		// entries, and the first of them is health.
		Assert.Equal(5f, information.GetValue("UnitStat"));
		GUICardStat health = (GUICardStat)information.GetObject("UnitStat", 0);
		Assert.Equal("Health", health.GetLabel("Name"));
		Assert.Equal("600", health.GetLabel("Value"));

	}

	[Fact]
	public void EveryCardInTheCollectionShowsItsName()
	{
		Player player = TestGame.LoadPlayer("collector-" + Guid.NewGuid().ToString("N"));
		GameData_Cards cards = GameData<GameData_Cards>.Instance;
		for (int i = 0; i < cards.NumCards; i++)
		{
			// One copy of each card puts every card into the collection before the deck screen is
			// synced.
			player.AddCards(cards.GetCard(i).Id, 1, CardStatistics.CardSource.Chest);
		}
		GUIPlayerDeck.Instance.SyncCards();
		// The collection list has one entry for each card in the table.
		Assert.Equal(cards.NumCards, GUIPlayerDeck.Instance.GetValue("Collection"));
		for (int i = 0; i < cards.NumCards; i++)
		{
			GUICard card = (GUICard)GUIPlayerDeck.Instance.GetObject("Collection", i);
			Assert.NotEqual(string.Empty, card.GetLabel("Name"));
			Assert.NotEqual(string.Empty, card.GetLabel("Description"));
		}
	}
}
