/*
 * Loads settings tables and checks the values they expose. The first test registers tables with a
 * new data manager, loads them from their data files and reads clan, crate, reward and leaderboard
 * settings, some through static members the tables fill on load. The other two pass small JSON
 * strings to Load. They check how hours given as text, bad dates, blank and missing cells and
 * unknown ids are handled.
 */
using System;
using Xunit;
using R = RarityDefinition.RarityType;

public class SettingsTablesTests
{
	[Fact]
	public void SettingsTablesLoadFromTheirDataFiles()
	{
		// The manager is created before the tables register with it.
		Singleton<GameDataManager>.Create();
		GameData<GameData_Clan>.Register();
		GameData<GameData_ConfigurationParameters>.Register();
		GameData<GameData_CrateBattleRewardOrder>.Register();
		GameData<GameData_CrateRewardParameters>.Register();
		GameData<GameData_CrateSlots>.Register();
		GameData<GameData_Leaderboard>.Register();

		GameData_Clan clan = GameData<GameData_Clan>.Instance;
		Assert.Equal(50, clan.CreateClanCostPremium);
		Assert.Equal(TimeSpan.FromMinutes(450), clan.DonationRequestCooldown);
		Assert.Equal(new DateTime(2017, 1, 2), clan.DonationGiveEpoch);
		// Donation limits are looked up by clan level and rarity; a legendary at level 3 gives 0.
		Assert.Equal(10, clan.GetDonationGiveLimit(1, R.Common));
		Assert.Equal(40, clan.GetDonationReceiveLimit(3, R.Common));
		Assert.Equal(0, clan.GetDonationGiveLimit(3, R.Legendary));
		Assert.Equal(7, clan.GetCardFriendlyCap(R.Rare));
		Assert.Equal(0, clan.GetDonationSupplies(R.Legendary));
		Assert.Equal("https://support.example.com", GUIOptions.SupportURL);
		Assert.Equal(new[] { "SilverCrate", "SilverCrate", "GoldCrate", "SilverCrate" }, GameData<GameData_CrateBattleRewardOrder>.Instance.BattleRewardEntries);
		Assert.Equal(14400, FreeReward.TimeBetweenCrates);
		Assert.Equal(10, ReinforcementsReward.RequiredStars);
		Assert.Equal(1, PromoReward.MaxNumberOfCrates);
		Assert.Equal(0.6f, GameData_CrateRewardParameters.ChanceOfLowestCard);
		CrateSlotProbability[] gold = GameData<GameData_CrateSlots>.Instance.GetCrateSlots("GoldCrateSlots").CrateRewardDefinitions;
		Assert.Equal(3, gold.Length);
		Assert.Equal("Infantry", gold[2].ForcedCardId);
		Assert.Equal(300f, GameData<GameData_Leaderboard>.Instance.LeaderboardRefreshInterval);
	}

	[Fact]
	public void ClanTableReadsFractionalHoursAndRejectsABadEpoch()
	{
		GameData_Clan clan = new GameData_Clan();
		// The cooldown is given in hours as text, so "1.5" reads as 1 h 30 min; the first level
		// row's CommonGive is read back at level 1.
		clan.Load("[{\"DonationRequestCooldown\": \"1.5\", \"DonationGiveEpoch\": \"2017-01-02\", \"Levels\": [{\"CommonGive\": 4}]}]");
		Assert.Equal(new TimeSpan(1, 30, 0), clan.DonationRequestCooldown);
		Assert.Equal(4, clan.GetDonationGiveLimit(1, R.Common));

		// Clear leaves the cooldown read before it in place, as the next assertion shows.
		clan.Clear();
		Assert.Equal(new TimeSpan(1, 30, 0), clan.DonationRequestCooldown);

		// An epoch that does not parse as a date makes Load throw FormatException.
		Assert.Throws<FormatException>(() => clan.Load("[{\"DonationGiveEpoch\": \"not a date\"}]"));
	}

	[Fact]
	public void MissingCellsGiveDefaultsAndAMissingLevelReadsTheRow()
	{
		GameData_CrateSlots slots = new GameData_CrateSlots();
		// Slot A has two level rows, one with an arena and a forced card and one with a blank
		// arena and only a common chance; B has no levels, and C is not defined.
		slots.Load("[{\"Id\": \"A\", \"SlotChance\": 0.5, \"Levels\": [{\"Arena\": 2, \"ForcedCardId\": \"X\", \"ForcedCardCount\": 3}, {\"Arena\": \"\", \"CommonChance\": 1}]}, {\"Id\": \"B\"}]");

		CrateSlotProbability[] a = slots.GetCrateSlots("A").CrateRewardDefinitions;
		Assert.Equal(2, a[0].Arena);
		// A blank Arena reads as -1, and a cell missing from a level row gives 0 or null.
		Assert.Equal(-1, a[1].Arena);
		Assert.Equal(0f, a[0].CommonChance);
		// SlotChance is absent from the level row, so the row-level 0.5 is read.
		Assert.Equal(0.5f, a[1].SlotChance);
		Assert.Equal("X", a[0].ForcedCardId);
		Assert.Null(a[1].ForcedCardId);
		Assert.Empty(slots.GetCrateSlots("B").CrateRewardDefinitions);
		// An unknown id returns null, unlike B's empty set.
		Assert.Null(slots.GetCrateSlots("C"));
	}
}
