using System;

/// <summary>
/// The free crate's button on the crates screen.
/// </summary>
public class GUIFreeCrate : GUIRewardCrate
{
	public static GUIFreeCrate Instance;

	public GUIFreeCrate() : base( "FreeCrate" )
	{
	}

	protected override int Crates { get { return Data.FreeReward.NumberOfCrates; } }
	protected override DateTime NextCrateTime { get { return Data.FreeReward.NextCrateTime; } }
	protected override bool TakeCrate() { return Data.FreeReward.TakeCrate(); }
}
