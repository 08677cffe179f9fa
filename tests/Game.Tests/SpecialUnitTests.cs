/*
 * Places or plays units in a started battle room and runs the simulation in timed steps to check
 * special behaviours. These are landmine triggering, a delayed death impact, camouflage that drops
 * on targeting, minesweeper ground fire, support strikes, paratrooper payloads, the naval barrage,
 * a warship that wakes when hit and an accelerating panjandrum. Damage is measured by Lost, max
 * health minus current health in FixedFloat, and checked against whole values.
 */
using Xunit;

public class SpecialUnitTests
{
	/// <summary>
	/// Damage taken so far, found from max and current health.
	/// </summary>
	static FixedFloat Lost(Entity entity)
	{
		return entity.Health.MaxHealth - entity.Health.CurrentHealth;
	}

	[Fact]
	public void TrapDeathImpactCamoAndMinesweeperWork()
	{
		BattleRoom room = Battle.Start();
		Battle.ClearOuterTowers(room);

		// The trap goes off when an enemy comes within its range, and is gone.
		Battle.Place(room, 0, "Landmine", -2, 5);
		Entity tank = Battle.Place(room, 1, "Tank", -1.2f, 5);
		// The tank starts 0.8 units from the mine (-1.2 against -2), and 1.5 s lets the mine go
		// off.
		Battle.Run(room, 1.5f);
		Assert.Null(Battle.Find(room, 0, "Landmine"));
		Assert.Equal(FixedFloat.FromIntValue(145), Lost(tank));

		// A dying truck leaves its death impact, which fires after its delay and is removed.
		Entity truck = Battle.Place(room, 0, "DemolitionTruck", -2, 4);
		// 1000 damage kills the truck, so its death impact spawns.
		truck.Health.TakeDamage(FixedFloat.FromIntValue(1000));
		Battle.Run(room, 0.3f);
		Assert.NotNull(Battle.Find(room, 0, "Death_DemolitionTruck"));
		// Taken before the impact fires, so the next check measures only the impact's 145.
		FixedFloat before = Lost(tank);
		Battle.Run(room, 0.4f);
		Assert.Equal(FixedFloat.FromIntValue(145), Lost(tank) - before);
		Battle.Run(room, 1.5f);
		Assert.Null(Battle.Find(room, 0, "Death_DemolitionTruck"));
		// The tank is killed so it stays out of the later checks.
		tank.Health.TakeDamage(FixedFloat.FromIntValue(1000));

		// The gurkha is hidden until it has a target.
		Entity gurkha = Battle.Place(room, 0, "Gurkha", -3, -5);
		Assert.True(gurkha.HasCamo);
		Battle.Place(room, 1, "Infantry", -1, -5);
		// The enemy infantry 2 units away gives the gurkha a target, which removes its camo.
		Battle.Run(room, 1.5f);
		Assert.NotNull(gurkha.Targeting.Target);
		Assert.False(gurkha.HasCamo);

		// The minesweeper fires at the ground ahead of it, which hits the building there.
		Entity depot = Battle.Place(room, 0, "SupplyDepot", -1, 2);
		Entity sweeper = Battle.Place(room, 1, "Minesweeper", 1.5f, 2);
		Battle.Run(room, 3);
		Assert.Same(depot, sweeper.Targeting.Target);
		// Each hit on the depot is 40: the total is at least 40 and, compared on raw fixed values,
		// a whole multiple of 40.
		Assert.True(Lost(depot) >= FixedFloat.FromIntValue(40));
		Assert.Equal(FixedFloat.Zero, FixedFloat.FromFixedValue(Lost(depot).RawValue % FixedFloat.FromIntValue(40).RawValue));
	}

	[Fact]
	public void SupportStrikesLandOnTimeAndParatroopersDropInOrder()
	{
		BattleRoom room = Battle.Start();
		// The tower whose damage measures when the strike lands.
		Entity tower = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTower(1, "Tower1").Entity;

		// From (-11, 0) to (5, 3) is 16.28 at speed 10, after a 0.5 delay: it lands at 2.1 s.
		Battle.Play(room, 0, "AirStrike", 5, 3);
		// At 2.0 s the strike has not landed; 0.4 s more passes its 2.1 s landing, after which it
		// has hit for 200 and is removed.
		Battle.Run(room, 2.0f);
		Assert.Equal(FixedFloat.Zero, Lost(tower));
		Battle.Run(room, 0.4f);
		Assert.Equal(FixedFloat.FromIntValue(200), Lost(tower));
		Assert.Null(Battle.Find(room, 0, "AirStrike"));

		Battle.Play(room, 1, "Paratroopers", -3, -3);
		Entity plane = Battle.Find(room, 1, "Paratroopers");
		string log = "";
		// Steps 0.1 s at a time, for up to 10 s, until the first drop is logged, so that step can
		// be checked for the second drop not having happened yet.
		for (int step = 0; step < 100 && !log.Contains("delivers payload 0"); step++)
		{
			log = Log.During(() => Battle.Run(room, 0.1f));
		}
		Assert.Contains("delivers payload 0", log);
		Assert.DoesNotContain("delivers payload 1", log);
		Assert.Equal(Battle.At(-3, -4), plane.Payload.GetPayloadTarget(0));
		// One more second drops the second payload; together the drops leave 4 infantry on side 1.
		Assert.Contains("delivers payload 1", Log.During(() => Battle.Run(room, 1)));
		Assert.Equal(4, room.World.GetEntities(1).FindAll(entity => entity.Definition.Id == "Infantry").Count);
		Battle.Run(room, 4);
		Assert.Null(Battle.Find(room, 1, "Paratroopers"));

		// The naval barrage lands, then damages around its landing point until its buff runs out.
		Battle.ClearOuterTowers(room);
		Entity tank = Battle.Place(room, 0, "Tank", -2, 5);
		Battle.Play(room, 1, "NavalBarrage", -2, 5);
		// After 4 s the barrage sits at its landing point and has dealt at least 50; 4 more
		// seconds let its buff run out and it is removed.
		Battle.Run(room, 4);
		Entity barrage = Battle.Find(room, 1, "NavalBarrage");
		Assert.Equal(Battle.At(-2, 5), barrage.Position2d);
		Assert.True(Lost(tank) >= FixedFloat.FromIntValue(50));
		Battle.Run(room, 4);
		Assert.Null(Battle.Find(room, 1, "NavalBarrage"));
	}

	[Fact]
	public void WarshipWakesWhenHitAndPanjandrumDetonates()
	{
		BattleRoom room = Battle.Start();
		Entity enemyTower = Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTower(1, "Tower1").Entity;

		Entity warship = Battle.Place(room, 0, "Warship", -3, 5);
		// Left unhit for 4 s, the warship deals no damage to the enemy tower.
		Battle.Run(room, 4);
		Assert.Equal(FixedFloat.Zero, Lost(enemyTower));
		// One point of damage wakes it, and within 3 s it has hit the tower for at least 90.
		warship.Health.TakeDamage(FixedFloat.One);
		Battle.Run(room, 3);
		Assert.True(Lost(enemyTower) >= FixedFloat.FromIntValue(90));

		Battle.ClearOuterTowers(room);
		Entity panjandrum = Battle.Place(room, 0, "Panjandrum", -1, -5);
		Entity tank = Battle.Place(room, 1, "Tank", 3, -5);
		// After 1.5 s of rolling, its travel is compared over two equal half-second steps; the
		// second covers more, so it is speeding up.
		Battle.Run(room, 1.5f);
		FixedFloat start = panjandrum.Position2d.x;
		Battle.Run(room, 0.5f);
		FixedFloat firstHalf = panjandrum.Position2d.x - start;
		Battle.Run(room, 0.5f);
		Assert.True(panjandrum.Position2d.x - start - firstHalf > firstHalf);
		Battle.Run(room, 3);
		Assert.Null(Battle.Find(room, 0, "Panjandrum"));
		// Within 3 s more it has detonated and is gone, having dealt at least 195 to the tank.
		Assert.True(Lost(tank) >= FixedFloat.FromIntValue(195));
	}
}
