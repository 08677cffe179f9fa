using System;
using Xunit;

public class CrateTests
{
	[Fact]
	public void WonCratesFillSlotsUnlockAndOpen()
	{
		Player player = TestGame.LoadPlayer("crates-" + Guid.NewGuid().ToString("N"));
		CrateManager crates = Singleton<CrateManager>.Instance;

		crates.RewardBattleCrate();
		Assert.Equal("SilverCrate", player.CrateData.CrateSlots[0].Definition.Id);
		Assert.Same(player.CrateData.CrateSlots[0], crates.RewardedCrate);
		CrateManager.ForcedCrateReward = "GoldCrate";
		crates.RewardBattleCrate();
		CrateManager.ForcedCrateReward = null;
		Assert.Equal("GoldCrate", player.CrateData.CrateSlots[1].Definition.Id);
		crates.RewardBattleCrate();
		crates.RewardBattleCrate();
		Assert.Equal(new[] { "SilverCrate", "GoldCrate", "SilverCrate", "GoldCrate" }, Array.ConvertAll(player.CrateData.CrateSlots, crate => crate.Definition.Id));
		crates.RewardBattleCrate();
		Assert.Equal(3, player.CrateData.NextBattleCrateIndex);

		// The silver crate opens in three hours; the gold one is unlocked now.
		PendingCrate silver = player.CrateData.CrateSlots[0];
		silver.StartOpening();
		Assert.False(silver.IsUnlocked);
		player.CrateData.CrateSlots[1].UnlockNow();
		Assert.True(player.CrateData.CrateSlots[1].IsUnlocked);
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(3).AddSeconds(1));
		Assert.True(silver.IsUnlocked);
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);

		int supplies = player.Currency.Supplies;
		int cards = TotalCards(player);
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		string log = Log.During(() => crates.CollectCrate(silver));
		Assert.Null(player.CrateData.CrateSlots[0]);
		Assert.True(player.Currency.Supplies >= supplies + 20);
		Assert.True(TotalCards(player) > cards);
		Assert.True(GUIHelper.IsUIVisble("CrateReveal"));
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
	}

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
		crates.Update();
		Assert.Equal(1, player.CrateData.FreeReward.NumberOfCrates);
		Assert.Equal(1, player.CrateData.PromoReward.NumberOfCrates);

		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(4));
		crates.Update();
		Assert.Equal(2, player.CrateData.FreeReward.NumberOfCrates);
		ServerAPI_Time.SetServerTime(DateTime.UtcNow.AddHours(12));
		crates.Update();
		Assert.Equal(2, player.CrateData.FreeReward.NumberOfCrates);
		Assert.True(player.CrateData.FreeReward.TakeCrate());
		Assert.Equal(1, player.CrateData.PromoReward.NumberOfCrates);
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);

		// Ten stars make a reinforcement crate; the rest wait for the next.
		ReinforcementsReward reinforcements = player.CrateData.ReinforcementsReward;
		for (int battle = 0; battle < 4; battle++)
		{
			reinforcements.LastBattleResult = 3;
		}
		Assert.Equal(1, reinforcements.NumberPending);
		Assert.Equal(2, reinforcements.CollectedCount);
	}
}
