using Xunit;

public class UnitRuleTests
{
	[Fact]
	public void RangeBoundsAreInclusiveAndALockedShotFinishes()
	{
		BattleRoom room = Battle.Start();
		Battle.ClearOuterTowers(room);

		// The depot's edge is 7 from the sniper: the far bound.
		Entity sniper = Battle.Place(room, 0, "Sniper", -3, 5);
		Entity depot = Battle.Place(room, 1, "SupplyDepot", 5, 5);
		Battle.Run(room, 1.1f);
		Assert.Same(depot, sniper.Targeting.Target);
		Battle.Run(room, 0.2f);
		Assert.Equal(FixedFloat.FromIntValue(60), depot.Health.MaxHealth - depot.Health.CurrentHealth);
		Assert.Equal(Battle.At(-3, 5), sniper.Position2d);

		// Moved out of range during the cooldown, it is still fought: the shot under way finishes
		// before the sniper moves on.
		depot.Position2d = Battle.At(7, 5);
		Battle.Run(room, 1);
		Assert.Equal(Battle.At(-3, 5), sniper.Position2d);
		Battle.Run(room, 1.5f);
		Assert.Equal(FixedFloat.FromIntValue(120), depot.Health.MaxHealth - depot.Health.CurrentHealth);
		Battle.Run(room, 0.5f);
		Assert.NotEqual(Battle.At(-3, 5), sniper.Position2d);

		// The near bound: 2 is in range, 1.9 is too close to be picked at all.
		Entity near = Battle.Place(room, 0, "Sniper", -3, -5);
		Entity close = Battle.Place(room, 1, "SupplyDepot", 0, -5);
		Battle.Run(room, 1.1f);
		Assert.Same(close, near.Targeting.Target);
		Assert.Equal(Battle.At(-3, -5), near.Position2d);
		close.Position2d = Battle.At(-0.1f, -5);
		near.Targeting.UpdateTargetting();
		Assert.NotSame(close, near.Targeting.Target);
	}

	[Fact]
	public void ExclusionRegionsPushUnitsApartByWeight()
	{
		BattleRoom room = Battle.Start();
		Entity tank = Battle.Place(room, 0, "Tank", -3, 5);
		Entity infantry = Battle.Place(room, 0, "Infantry", -3, 4.6f);
		Battle.Run(room, 0.5f);

		FixedFloat tankMoved = (tank.Position2d - Battle.At(-3, 5)).magnitude;
		FixedFloat infantryMoved = (infantry.Position2d - Battle.At(-3, 4.6f)).magnitude;
		Assert.True(infantryMoved > FixedFloat.Zero);
		// Push scales 3 and 1: the infantry takes three quarters of each push.
		FixedFloat ratio = infantryMoved / tankMoved;
		Assert.True(ratio > FixedFloat.FromFloat(2.9f) && ratio < FixedFloat.FromFloat(3.1f));
		Assert.True((tank.Position2d - infantry.Position2d).magnitude > FixedFloat.FromFloat(0.4f));

		// A unit firing from 0.1 inside a building's edge is pushed out at four times that, however
		// far the building's centre lies.
		Battle.Place(room, 0, "Barracks", -5, 1);
		Entity edge = Battle.Place(room, 0, "Infantry", -3.8f, 1);
		Battle.Place(room, 1, "SupplyDepot", -3.8f, 3.5f);
		Battle.Run(room, 0.1f);
		Assert.Equal(0.04f, (float)(edge.Position2d - Battle.At(-3.8f, 1)).magnitude, 2);
	}

	[Fact]
	public void FortifyGivesItsAreaAndTheHudLabelFollowsTheUnit()
	{
		BattleRoom room = Battle.Start();
		Entity bunker = Battle.Place(room, 0, "Bunker", -4, -1);
		FixedRect area = bunker.Fortify.FortifyRegion;
		Assert.Equal(Battle.At(-5.5f, -2.5f), area.min);
		Assert.Equal(Battle.At(-2.5f, 0.5f), area.max);

		Entity tank = Battle.Place(room, 0, "Tank", -3, 5);
		Assert.Null(tank.Fortify);
		HUDText label = HUDText.Shown.Find(text => text.Mappings.Display.entity == tank);
		Battle.Run(room, 3);
		Assert.NotEqual(Battle.At(-3, 5), tank.Position2d);
		Assert.Equal(tank.Position, label.Position);
		tank.Health.TakeDamage(FixedFloat.FromIntValue(10000));
		Battle.Run(room, 0.2f);
		Assert.DoesNotContain(label, HUDText.Shown);
	}
}
