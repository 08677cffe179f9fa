using System;

/// <summary>
/// The reinforcements crate's button: also the stars collected towards the next crate and the
/// stars that make one; the time to the next is the end of the period.
/// </summary>
public class GUIReinforcementsCrate : GUIRewardCrate
{
	public static GUIReinforcementsCrate Instance;

	private enum Values
	{
		Stars,
		RequiredStars
	}

	public GUIReinforcementsCrate() : base( "ReinforcementsCrate" )
	{
		AddValues( typeof( Values ), value => value == (int)Values.Stars ? Data.ReinforcementsReward.CollectedCount : ReinforcementsReward.RequiredStars );
	}

	protected override int Crates { get { return Data.ReinforcementsReward.NumberOfCrates; } }
	protected override DateTime NextCrateTime { get { return Data.ReinforcementsReward.PeriodEnd; } }
	protected override bool TakeCrate() { return Data.ReinforcementsReward.TakeCrate(); }
}
