/*
 * Tests that drive the crate system through CrateManager and the crate screens, each loading a new
 * player under a unique id so stored state from other runs can't leak in. The first test fills the
 * crate slots from battle wins, then unlocks, collects and hurries crates through screen
 * functions, capturing standard output with Log.During to check the analytics lines. The second
 * checks shop purchases against the supplies balance and against a cost altered in memory. The
 * third moves the server clock forward to make the free, promo and reinforcement timers fire, and
 * every test that moves the clock sets it back to now.
 */
using System;
using Xunit;

public class CrateTests
{
	[Fact]
	public void WonCratesFillSlotsUnlockAndOpen()
	{
		// The "N" format gives 32 hex digits with no hyphens, so each run starts from a player
		// never stored before.
		Player player = TestGame.LoadPlayer("crates-" + Guid.NewGuid().ToString("N"));
		CrateManager crates = Singleton<CrateManager>.Instance;

		// With no forced reward the first win gives a silver crate in slot 0, and RewardedCrate is
		// that same slot object, not a copy.
		crates.RewardBattleCrate();
		Assert.Equal("SilverCrate", player.CrateData.CrateSlots[0].Definition.Id);
		Assert.Same(player.CrateData.CrateSlots[0], crates.RewardedCrate);
		// ForcedCrateReward is static, so it is cleared right after the one reward that needs it;
		// left set, it would decide rewards in later calls and in other tests.
		CrateManager.ForcedCrateReward = "GoldCrate";
		crates.RewardBattleCrate();
		CrateManager.ForcedCrateReward = null;
		Assert.Equal("GoldCrate", player.CrateData.CrateSlots[1].Definition.Id);
		crates.RewardBattleCrate();
		crates.RewardBattleCrate();
		// Four wins alternate silver and gold; comparing the whole converted array also pins the
		// slot count at four.
		Assert.Equal(new[] { "SilverCrate", "GoldCrate", "SilverCrate", "GoldCrate" }, Array.ConvertAll(player.CrateData.CrateSlots, crate => crate.Definition.Id));
		// A fifth win with every slot full; only the next-battle index is checked afterwards, at
		// 3.
		crates.RewardBattleCrate();
		Assert.Equal(3, player.CrateData.NextBattleCrateIndex);

		// On the crates screen: the silver crate starts unlocking and opens in three hours.
		GUICrateManager.Instance.SyncCrates();
		// SyncCrates must run first so the screen's tiles mirror the player's slots; GetObject
		// returns the tile bound to slot 0.
		GUICrate silverTile = (GUICrate)GUICrateManager.Instance.GetObject("CrateSlots", 0);
		PendingCrate silver = player.CrateData.CrateSlots[0];
		Assert.Equal("Locked", silverTile.GetState("Unlock"));
		silverTile.ExecuteFunction("StartUnlock");
		Assert.Equal("Opening", silverTile.GetState("Unlock"));
		// Collecting while the crate is still opening does nothing: the same crate object stays in
		// its slot.
		silverTile.ExecuteFunction("Collect");
		Assert.Same(silver, player.CrateData.CrateSlots[0]);
		// One second past the three-hour unlock is enough for the tile to read Unlocked.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(3).AddSeconds(1));
		Assert.Equal("Unlocked", silverTile.GetState("Unlock"));

		int supplies = player.Currency.Supplies;
		int cards = TotalCards(player);
		// The analytics login is initialised before collecting so the openCrate event is written
		// to the captured output.
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		string log = Log.During(() => silverTile.ExecuteFunction("Collect"));
		// The clock goes back to now right after the collect, so the hurry below and later tests
		// see the real time.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		Assert.Null(player.CrateData.CrateSlots[0]);
		// The reward is random above a floor, so these checks only bound it: at least 20 supplies
		// and some new cards.
		Assert.True(player.Currency.Supplies >= supplies + 20);
		Assert.True(TotalCards(player) > cards);
		Assert.True(GUIHelper.IsUIVisble("CrateReveal"));
		// Common cards are summed over CurrentReward to match the logged count exactly; rewards of
		// 5 and 3 commons give "commonLooted=8 ", and the trailing space stops 8 from matching 80.
		int commons = 0;
		foreach (CrateReward reward in crates.CurrentReward)
		{
			if (reward.Card != null && reward.Card.CardDefinition.RarityDefinition.Rarity == RarityDefinition.RarityType.Common)
			{
				commons += reward.NumberOfCards;
			}
		}
		Assert.Contains("DDNA event openCrate", log);
		Assert.Contains("productID=SilverCrate commonLooted=" + commons + " ", log);

		// The gold crate, eight hours from open, is hurried for 50 premium and opens at once.
		GUICrate goldTile = (GUICrate)GUICrateManager.Instance.GetObject("CrateSlots", 1);
		// The gold crate's hurry cost is read as the label's text.
		Assert.Equal("50", goldTile.GetLabel("HurryCost"));
		log = Log.During(() => goldTile.ExecuteFunction("Hurry"));
		// Premium is left at 50 once the hurry is paid, and the crate leaves its slot at once.
		Assert.Equal(50, player.Currency.Premium);
		Assert.Null(player.CrateData.CrateSlots[1]);
		Assert.Contains("transactionName=hurry_crate", log);
	}

	[Fact]
	public void AShopCrateIsBoughtWithSuppliesOnlyWhenThePlayerHasThem()
	{
		Player player = TestGame.LoadPlayer("shop-crates-" + Guid.NewGuid().ToString("N"));
		// Analytics is initialised first so the purchase events land in the captured log.
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		GUICrateManager.Instance.SyncCrates();
		GUICrate silver = (GUICrate)GUICrateManager.Instance.GetObject("ShopCrates", 0);
		Assert.Equal("30", silver.GetLabel("PurchaseCost"));

		// 29 is one short of the 30 on the label: the purchase must show NotEnoughCurrency, keep
		// the balance and log no analytics event.
		player.Currency.Supplies = 29;
		string log = Log.During(() => silver.ExecuteFunction("Purchase"));
		Assert.True(GUIHelper.IsUIVisble("NotEnoughCurrency"));
		Assert.Equal(29, player.Currency.Supplies);
		Assert.DoesNotContain("DDNA event", log);

		// Exactly 30 is enough; paying it leaves 0, so the at-least-20 check reads the supplies
		// the opened crate gives back.
		player.Currency.Supplies = 30;
		log = Log.During(() => silver.ExecuteFunction("Purchase"));
		Assert.True(player.Currency.Supplies >= 20);
		Assert.Contains("DDNA event openCrate", log);
		Assert.Contains("transactionName=purchase_crate", log);

		// A cost changed in memory is refused, and costs nothing.
		GameData<GameData_Crates>.Instance.GetCrate("SilverCrate").CrateArenaData[0].PurchaseCost = 1;
		int supplies = player.Currency.Supplies;
		log = Log.During(() => silver.ExecuteFunction("Purchase"));
		Assert.Equal(supplies, player.Currency.Supplies);
		Assert.Contains("Invalid crate memory CRC", log);
	}

	/// <summary>
	/// Sums NumberOfCards over every owned card, so copies of a card already owned still raise the
	/// total.
	/// </summary>
	static int TotalCards(Player player)
	{
		int total = 0;
		for (int i = 0; i < player.NumOwnedCards; i++)
		{
			total += player.GetOwnedCard(i).NumberOfCards;
		}
		return total;
	}

	[Fact]
	public void FreePromoAndReinforcementCratesComeOnTheirTimers()
	{
		Player player = TestGame.LoadPlayer("timers-" + Guid.NewGuid().ToString("N"));
		CrateManager crates = Singleton<CrateManager>.Instance;
		// The first Update gives a new player one free crate and one promo crate.
		crates.Update();
		Assert.Equal(1, player.CrateData.FreeReward.NumberOfCrates);
		Assert.Equal(1, player.CrateData.PromoReward.NumberOfCrates);

		// SetServerTime takes an absolute time, so each call here is measured from now, not from
		// the last call; four hours on, a second free crate arrives.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(4));
		crates.Update();
		Assert.Equal(2, player.CrateData.FreeReward.NumberOfCrates);
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(12));
		crates.Update();
		// Twelve hours on, the count is still 2, read through the screen as a float.
		Assert.Equal(2f, GUIFreeCrate.Instance.GetValue("Crates"));
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		Assert.Contains("productID=FreeCrate", Log.During(() => GUIFreeCrate.Instance.ExecuteFunction("Collect")));
		// Collecting takes one of the two free crates.
		Assert.Equal(1, player.CrateData.FreeReward.NumberOfCrates);

		// The second promotion crate waits only once its store product is bought, which is unpaid.
		GUIPromoCrate2.Instance.ExecuteFunction("Unlock");
		Assert.Equal(0f, GUIPromoCrate2.Instance.GetValue("Crates"));

		// Ten stars make the period's one reinforcement crate; the rest wait, and a new period
		// drops them.
		ReinforcementsReward reinforcements = player.CrateData.ReinforcementsReward;
		// Twelve stars: ten make the period's crate, so the screen shows 12 - 10 = 2 stars left.
		reinforcements.CollectedCount += 12;
		crates.Update();
		Assert.Equal(0, reinforcements.NumberPending);
		Assert.Equal(2f, GUIReinforcementsCrate.Instance.GetValue("Stars"));
		Assert.Contains("productID=ReinforcementsCrate", Log.During(() => GUIReinforcementsCrate.Instance.ExecuteFunction("Collect")));
		Assert.Equal(0f, GUIReinforcementsCrate.Instance.GetValue("Crates"));
		// Thirty-seven hours on starts a new period: one crate is pending again and the collected
		// count drops to 0, losing the 2 leftover stars.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(37));
		crates.Update();
		Assert.Equal(1, reinforcements.NumberPending);
		Assert.Equal(0, reinforcements.CollectedCount);
		// The clock goes back to now so later tests aren't left in the future.
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
	}
}
