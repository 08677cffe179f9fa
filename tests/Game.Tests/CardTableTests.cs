/*
 * Checks the card table built from the JSON data. The tests cover how many cards it keeps and
 * which it leaves out, and how a row becomes a definition with armour, damage and shooters, or
 * with a death impact and its push-back region. They also check that the battle data checksum
 * changes with the loaded text, and that a weapon row without damage builds no shooter.
 */
using System.IO;
using Xunit;

public class CardTableTests
{
	[Fact]
	public void CardTableBuildsDefinitionsAndLeavesOutDevelopmentCards()
	{
		Battle.Start();
		GameData_Cards cards = GameData<GameData_Cards>.Instance;

		// The table holds 24 cards, and TestDummy isn't among them, so its lookup gives null and
		// its index -1.
		Assert.Equal(24, cards.NumCards);
		Assert.Null(cards.GetCard("TestDummy"));
		Assert.Equal(-1, cards.GetCardIndex("TestDummy"));
		Assert.Equal("Tank", cards.GetCard(cards.GetCardIndex("Tank")).Id);

		EntityDefinition tank = Battle.Card("Tank");
		Assert.Equal(CardType.Vehicle, tank.CardType);
		Assert.Equal(FixedFloat.FromIntValue(5), tank.ArmourDefinition.Armour);
		Assert.Equal(DamageDefinition.DamageImpactType.Radius, tank.DamageDefinition.ImpactType);
		Assert.NotNull(tank.SecondaryShooterDefinition);
		Assert.Null(tank.BaseplateDefinition);

		DeathDamageDefinition death = Battle.Card("DemolitionTruck").DeathDamageDefinition;
		EntityDefinition impact = death.DeathDamageEntityDefinition;
		Assert.Equal("Death_DemolitionTruck", impact.Id);
		Assert.Equal(AIControllerLibrary.AIType.DeathImpact, impact.AIAgentDefinition.AIControllerType);
		Assert.Equal(FixedFloat.FromIntValue(150), impact.DamageDefinition.Damage);
		Assert.Equal(FixedFloat.Half, impact.ShooterDefinition.ProjectileSpawnDelay);
		ExclusionRegionDefinition pushBack = impact.DamageDefinition.ImpactPushBackDefinition.ExclusionRegionDefinition;
		Assert.Equal("Death_Pushback_DemolitionTruck", impact.DamageDefinition.ImpactPushBackDefinition.Id);
		Assert.Equal(FixedFloat.FromFloat(1.5f), pushBack.MaxDimension);
		Assert.True(pushBack.SameSideOnly);
		// A card without a death impact has a null definition for it.
		Assert.Null(Battle.Card("Tank").DeathDamageDefinition);
	}

	[Fact]
	public void BattleDataChecksumFollowsTheData()
	{
		Battle.Start();
		// Loading the same text again gives the same checksum, and changing a single damage from
		// 80 to 81 changes it.
		int checksum = BattleDataCRC.DataCRC;
		string cards = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data", "Cards.json"));

		GameData<GameData_Cards>.Instance.Load(cards);
		Assert.Equal(checksum, BattleDataCRC.DataCRC);

		GameData<GameData_Cards>.Instance.Load(cards.Replace("\"Damage\": 80", "\"Damage\": 81"));
		Assert.NotEqual(checksum, BattleDataCRC.DataCRC);
		// Loading the original text again puts the shared table back for the tests that run after
		// this one.
		GameData<GameData_Cards>.Instance.Load(cards);
	}

	[Fact]
	public void AWeaponWithoutItsDamageIsDropped()
	{
		Battle.Start();
		// A separate table loaded from one row leaves the shared instance untouched.
		GameData_Cards cards = new GameData_Cards();
		// The row gives attack times for both weapons but no damage, so neither shooter is built,
		// though targeting still is.
		cards.Load("[{\"Id\": \"Broken\", \"TimeBetweenAttacks\": 1, \"SecondaryTimeBetweenAttacks\": 1, \"Model\": \"Units/Infantry\"}]");
		EntityDefinition broken = cards.GetCard("Broken");
		Assert.Null(broken.ShooterDefinition);
		Assert.Null(broken.SecondaryShooterDefinition);
		Assert.NotNull(broken.TargetingDefinition);
	}
}
