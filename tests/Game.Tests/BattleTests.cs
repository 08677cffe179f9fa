/*
 * Drives the battle room through the Battle helper, stepping it in 0.05 s ticks. The tests check
 * where the towers stand and where a deploy lands. They also check that a wave of deploys reaches
 * a winner, how command points grow and go below zero, and how a building's spawn point is clamped
 * before and after an outer tower falls.
 */
using Xunit;

public class BattleTests
{
	[Fact]
	public void ABattleRunsFromDeployToAWinner()
	{
		BattleRoom room = Battle.Start();
		ArenaLogic arena = Singleton<ArenaLogicManager>.Instance.ArenaLogic;
		// The crown towers stand at x = -8 and x = 8 on the middle line, with side 0 on the left.
		Assert.Equal(Battle.At(-8, 0), FixedVector2.FromVector3(arena.GetCrownTower(0, 0).Entity.Position));
		Assert.Equal(Battle.At(8, 0), FixedVector2.FromVector3(arena.GetCrownTower(1, 0).Entity.Position));
		Assert.Equal(Battle.At(-5, 3), FixedVector2.FromVector3(arena.GetTower(0, "Tower1").Entity.Position));

		// Side 0 may only deploy in its own half while the enemy towers stand.
		Assert.True(room.DeployCard(0, Battle.Card("Tank"), 1, Battle.At(3, -3)));
		Entity tank = Battle.Find(room, 0, "Tank");
		// The tank was asked for at (3, -3) and lands at (-1, -3), because x is pulled back into
		// side 0's half.
		Assert.Equal(Battle.At(-1, -3), tank.Position2d);
		Assert.False(room.DeployCard(0, Battle.Card("Barracks"), 1, Battle.At(-4, 0)));

		Battle.Run(room, 3);
		Assert.True(tank.Position2d.x > FixedFloat.FromIntValue(-1));
		Assert.True(tank.Rotation > FixedFloat.One);

		// Each wave is a tank and an air strike on side 1's crown tower at (8, 0), for up to 15
		// waves; the loop stops as soon as the battle ends.
		for (int wave = 0; wave < 15 && !room.BattleState.Ended; wave++)
		{
			Battle.Play(room, 0, "Tank", -2, -3);
			Battle.Play(room, 0, "AirStrike", 8, 0);
			Battle.Run(room, 5);
		}
		Assert.True(room.BattleState.Ended);
		Assert.Equal(0, room.BattleState.Winner);
		Assert.False(arena.GetCrownTower(1, 0).IsAlive);
		Assert.True(arena.GetCrownTower(0, 0).IsAlive);
		// A battle that has ended refuses every deploy.
		Assert.False(room.DeployCard(1, Battle.Card("Infantry"), 1, Battle.At(3, 3)));
	}

	[Fact]
	public void CommandPointsGrowToTheirCapAndMayBeSpentAhead()
	{
		BattleRoom room = Battle.Start();
		BattleCommandPoints points = room.GetCommandPoints(1);
		Assert.Equal(FixedFloat.FromIntValue(5), points.CommandPoints);
		Battle.Run(room, 2);
		// Points start at 5 and reach 7 after 2 s of ticks.
		Assert.Equal(FixedFloat.FromIntValue(7), points.CommandPoints);
		Battle.Run(room, 10);
		Assert.Equal(BattleCommandPoints.MaxCommandPoints, points.CommandPoints);

		points.CommandPoints = FixedFloat.FromFloat(3.5f);
		Assert.True(points.CanAfford(5));
		Assert.False(points.CanAfford(6));
		FixedFloat delay;
		// Spending 5 while holding 3.5 leaves -1.5, and the 1.5 shortfall comes back as the delay.
		points.Spend(5, out delay);
		Assert.Equal(FixedFloat.FromFloat(1.5f), delay);
		Assert.Equal(FixedFloat.FromFloat(-1.5f), points.CommandPoints);
	}

	[Fact]
	public void ADeployPointIsClampedIntoTheOpenSpawnArea()
	{
		BattleRoom room = Battle.Start();
		ArenaLogic arena = Singleton<ArenaLogicManager>.Instance.ArenaLogic;
		FixedRect building = new FixedRect();
		building.max = Battle.At(2, 2);

		building.Centre = Battle.At(3, 3);
		// The 2 × 2 rect centred at (3, 3) is clamped to (-2, 3) for side 0; with the last
		// argument true, the point is kept as given.
		Assert.Equal(Battle.At(-2, 3), arena.ClampSpawnPosition(0, building, false));
		Assert.Equal(Battle.At(3, 3), arena.ClampSpawnPosition(0, building, true));

		// Once side 1's Tower1 falls, side 0 may build up to x = 4 above the middle.
		arena.GetTower(1, "Tower1").Entity.Health.TakeDamage(FixedFloat.FromIntValue(5000));
		// A short run lets the tower's loss take effect before the clamp is checked again.
		Battle.Run(room, 0.2f);
		Assert.Equal(Battle.At(3, 3), arena.ClampSpawnPosition(0, building, false));
	}
}
