/*
 * Holds clan settings read from a Clan table entry: creation costs, donation cooldowns and timers
 * converted from hours, a donation epoch date, and caps and rewards indexed by rarity. LoadEntry
 * reads the scalar settings first, then ParseFriendlyBattleCaps fills the per-rarity arrays, then
 * ParseDonationPerArenaData walks every parsing level to build give and receive limits per arena.
 * The getters index these arrays directly by casting the rarity to int, so they can only be used
 * after LoadEntry and throw on arena or rarity values outside the arrays.
 */
using System;
using System.Globalization;

public class GameData_Clan : GameData<GameData_Clan>
{
	public int	CreateClanCostSupplies;
	public int	CreateClanCostPremium;
	public TimeSpan DonationRequestCooldown;
	public TimeSpan InitialDonationCooldown;
	public DateTime DonationGiveEpoch;
	public TimeSpan DonationGiveDuration;
	public int	DonationGiveLimit;
	public int	FriendlyPlayerLevelCap;
	private int[] _friendlyCardLevelCaps;
	private int[] _donationXPRewards;
	private int[] _donationSuppliesRewards;
	private int[][] _donationGiveLimits;
	private int[][] _donationReceiveLimits;

	public GameData_Clan() {}

	public override string TableId()
	{
		return "Clan";
	}

	public override void Clear()
	{
		// Only the per-arena donation tables are reset here; the scalar fields and the per-rarity
		// arrays keep their old values until the next LoadEntry replaces them.
		_donationGiveLimits = null;
		_donationReceiveLimits = null;
	}

	public override void LoadEntry()
	{
		CreateClanCostSupplies = GetInt("CreateClanSuppliesCost");
		CreateClanCostPremium = GetInt("CreateClanPremiumCost");
		DonationRequestCooldown = TimeSpan.FromHours(GetFloat("DonationRequestCooldown"));
		InitialDonationCooldown = TimeSpan.FromHours(GetFloat("DonationInitialRequestCooldown"));
		string gameEpoch = GetString("DonationGiveEpoch");
		// Parsed with the invariant culture so the result does not depend on the device locale; a
		// string that does not parse makes DateTime.Parse throw FormatException.
		DonationGiveEpoch = DateTime.Parse(gameEpoch, CultureInfo.InvariantCulture);
		DonationGiveDuration = TimeSpan.FromHours(GetFloat("DonationGiveTimer"));
		DonationGiveLimit = GetInt("DonationGiveLimit");
		ParseFriendlyBattleCaps();
		ParseDonationPerArenaData();
	}

	public int GetDonationGiveLimit(int playerArenaLevel, RarityDefinition.RarityType rarity)
	{
		// Arena levels are 1-based while rows are 0-based: arena 3 with Rare reads
		// _donationGiveLimits[2][(int)Rare]; arena 0 or below throws IndexOutOfRangeException.
		int levelData = playerArenaLevel - 1;
		int rarityData = (int)rarity;
		return _donationGiveLimits[levelData][rarityData];
	}

	public int GetDonationReceiveLimit(int playerArenaLevel, RarityDefinition.RarityType rarity)
	{
		int levelData = playerArenaLevel - 1;
		int rarityData = (int)rarity;
		return _donationReceiveLimits[levelData][rarityData];
	}

	public int GetCardFriendlyCap(RarityDefinition.RarityType rarity)
	{
		return _friendlyCardLevelCaps[(int)rarity];
	}

	public int GetDonationXP(RarityDefinition.RarityType rarity)
	{
		return _donationXPRewards[(int)rarity];
	}

	public int GetDonationSupplies(RarityDefinition.RarityType rarity)
	{
		return _donationSuppliesRewards[(int)rarity];
	}

	private void ParseDonationPerArenaData()
	{
		// One row per parsing level, each with four slots addressed by rarity; Legendary is
		// written as 0 in every row for both give and receive.
		int levels = NumLevels;
		_donationGiveLimits = new int[levels][];
		_donationReceiveLimits = new int[levels][];
		for (int i = 0; i < levels; i++)
		{
			SetParsingLevel(i);
			_donationGiveLimits[i] = new int[4];
			_donationReceiveLimits[i] = new int[4];
			_donationGiveLimits[i][(int)RarityDefinition.RarityType.Common] = GetInt("CommonGive");
			_donationGiveLimits[i][(int)RarityDefinition.RarityType.Rare] = GetInt("RareGive");
			_donationGiveLimits[i][(int)RarityDefinition.RarityType.Epic] = GetInt("EpicGive");
			_donationGiveLimits[i][(int)RarityDefinition.RarityType.Legendary] = 0; // legendary are excluded from donations
			_donationReceiveLimits[i][(int)RarityDefinition.RarityType.Common] = GetInt("CommonReceive");
			_donationReceiveLimits[i][(int)RarityDefinition.RarityType.Rare] = GetInt("RareReceive");
			_donationReceiveLimits[i][(int)RarityDefinition.RarityType.Epic] = GetInt("EpicReceive");
			_donationReceiveLimits[i][(int)RarityDefinition.RarityType.Legendary] = 0; // legendary are excluded from donations
		}
	}

	private void ParseFriendlyBattleCaps()
	{
		FriendlyPlayerLevelCap = GetInt("FriendlyPlayerLevelCap");
		// Arrays are sized by the number of RarityType names, so each rarity cast to int lands
		// inside them as long as the enum values run from 0 without gaps.
		int rarityEnums = Enum.GetNames(typeof(RarityDefinition.RarityType)).Length;
		_friendlyCardLevelCaps = new int[rarityEnums];
		_donationXPRewards = new int[rarityEnums];
		_donationSuppliesRewards = new int[rarityEnums];
		_friendlyCardLevelCaps[(int)RarityDefinition.RarityType.Common] = GetInt("FriendlyCardCapCommon");
		_friendlyCardLevelCaps[(int)RarityDefinition.RarityType.Epic] = GetInt("FriendlyCardCapEpic");
		_friendlyCardLevelCaps[(int)RarityDefinition.RarityType.Rare] = GetInt("FriendlyCardCapRare");
		_friendlyCardLevelCaps[(int)RarityDefinition.RarityType.Legendary] = 0; // LEGENDARIES_EXEMPTED_FROM_FRIENDLIES

		_donationXPRewards[(int)RarityDefinition.RarityType.Common] = GetInt("DonationXPCommon");
		_donationXPRewards[(int)RarityDefinition.RarityType.Epic] = GetInt("DonationXPEpic");
		_donationXPRewards[(int)RarityDefinition.RarityType.Rare] = GetInt("DonationXPRare");
		_donationXPRewards[(int)RarityDefinition.RarityType.Legendary] = 0; // LEGENDARIES_EXEMPTED_FROM_DONATIONS

		_donationSuppliesRewards[(int)RarityDefinition.RarityType.Common] = GetInt("DonationSuppliesCommon");
		_donationSuppliesRewards[(int)RarityDefinition.RarityType.Epic] = GetInt("DonationSuppliesEpic");
		_donationSuppliesRewards[(int)RarityDefinition.RarityType.Rare] = GetInt("DonationSuppliesRare");
		_donationSuppliesRewards[(int)RarityDefinition.RarityType.Legendary] = 0; // LEGENDARIES_EXEMPTED_FROM_DONATIONS
	}
}
