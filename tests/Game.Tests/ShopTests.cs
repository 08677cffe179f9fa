/*
 * Exercises the card shop and the in-game store against a new profile with 500 supplies and 100
 * premium. Purchases go through the GUI objects' ExecuteFunction, then currencies, owned cards and
 * prices are read back. The shop's rotation is reached by moving server time a day ahead and
 * calling Update. The second test buys premium through the platform store, which refuses until
 * PlatformStore.Pays is set, and checks that the transaction is logged once.
 */
using System;
using Xunit;

public class ShopTests
{
	[Fact]
	public void TheCardShopRotatesOffersAndRaisesThePrice()
	{
		Player player = TestGame.LoadPlayer("shop-" + Guid.NewGuid().ToString("N"));
		PurchasableCardManager shop = Singleton<PurchasableCardManager>.Instance;
		// Update brings the player's offers to the current epoch before any are read.
		shop.Update();
		int epoch = GameData<GameData_PurchasableCardEpochs>.Instance.GetCurrentEpoch();
		Assert.Equal(epoch, shop.PlayerData.CurrentEpoch);
		Assert.Equal(3, shop.PlayerData.NumCards);

		// The first slot only offers commons: 20 supplies, then 20 + 2.5 truncated to 22.
		PurchaseableCard offer = shop.PlayerData.GetCard(0);
		Assert.Equal(RarityDefinition.RarityType.Common, offer.CardDefinition.RarityDefinition.Rarity);
		int owned = offer.NumberOfCards;
		GUICard tile = new GUICard { Card = offer };
		tile.ExecuteFunction("PurchaseCard");
		// 500 - 20 = 480.
		Assert.Equal(480, player.Currency.Supplies);
		Assert.Equal(owned + 1, player.GetOwnedCard(offer.Id).NumberOfCards);
		Assert.Equal(22, offer.GetPurchaseCost());
		Assert.Equal(9, offer.AvaiableCards);

		// Server time a day ahead starts the next epoch; the time is set back at once so later
		// time reads are unaffected.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddDays(1));
		shop.Update();
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		Assert.Equal(epoch + 1, shop.PlayerData.CurrentEpoch);
		// The new epoch's first offer is back at the base price of 20.
		Assert.Equal(0, shop.PlayerData.GetCard(0).GetPurchaseCost() - 20);

		// Supplies bought with premium from the store's list, until the premium runs short.
		Assert.Equal(2f, GUIIAPManager.Instance.GetValue("Supplies"));
		UIMappings supplies = (UIMappings)GUIIAPManager.Instance.GetObject("Supplies", 0);
		Assert.Equal("SuppliesSmall", supplies.GetLabel("Name"));
		// Premium 100 - 60 = 40 and supplies 480 + 1000 = 1480.
		supplies.ExecuteFunction("Purchase");
		Assert.Equal(40, player.Currency.Premium);
		Assert.Equal(1480, player.Currency.Supplies);
		// With 40 premium left, the next purchase is refused and the not-enough-currency UI is
		// shown.
		supplies.ExecuteFunction("Purchase");
		Assert.True(GUIHelper.IsUIVisble("NotEnoughCurrency"));
		Assert.Equal(1480, player.Currency.Supplies);

		// A price changed in memory is refused, and costs nothing.
		SuppliesIAP iap = GameData<GameData_IAPs>.Instance.GetSupplyIAP(0);
		int cost = iap.PremiumCost;
		// The cost is lowered in memory only; the purchase is refused, and finally puts the price
		// back for other tests.
		iap.PremiumCost = 1;
		try
		{
			supplies.ExecuteFunction("Purchase");
		}
		finally
		{
			iap.PremiumCost = cost;
		}
		Assert.Equal(40, player.Currency.Premium);
		Assert.Equal(1480, player.Currency.Supplies);
	}

	[Fact]
	public void AStorePurchaseIsRefusedUnlessTheStorePays()
	{
		Player player = TestGame.LoadPlayer("store-" + Guid.NewGuid().ToString("N"));
		// The delayed init runs before the purchase whose transaction line is read from the log.
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		GUIIAP premium = GUIIAPManager.Instance.GetIAP(GameData<GameData_IAPs>.Instance.GetPremiumIAP(0));
		// The store has been asked for the crate products as well.
		Assert.True(Store.Instance.GetProductIndex("crate.gold") >= 0);

		// Until the platform store pays, the purchase shows an error and premium stays at 100.
		premium.ExecuteFunction("Purchase");
		Assert.True(GUIHelper.IsUIVisble("StorePurchaseError"));
		Assert.Equal(100, player.Currency.Premium);

		PlatformStore.Pays = true;
		try
		{
			premium.ExecuteFunction("Purchase");
			// 100 + 80 = 180 premium, recorded under the product id and in PremiumPurchased.
			Assert.Equal(180, player.Currency.Premium);
			Assert.Equal("PremiumSmall", ((UIMappings)((UIMappings)UIVariableMappingManager.GetMapping("StorePurchase")).GetObject("Purchased", 0)).GetLabel("Name"));
			Assert.Equal("premium.small", player.Purchases.GetPurchaseEntry(0).Id);
			// The first Store update logs the transaction; a second update logs nothing and grants
			// no more premium.
			string log = Log.During(() => Store.Instance.Update());
			Assert.Contains("DDNA event transaction", log);
			Assert.Contains("transactionName=purchase_gold", log);
			Assert.Equal(string.Empty, Log.During(() => Store.Instance.Update()));
			Assert.Equal(180, player.Currency.Premium);
			Assert.Equal(80, player.PlayerStats.PremiumPurchased);
		}
		finally
		{
			// Pays is static, so it is reset in finally for later tests.
			PlatformStore.Pays = false;
		}
	}
}
