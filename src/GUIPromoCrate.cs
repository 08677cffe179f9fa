/*
 * Points the shared crate button at the promotion reward: its crate count, its next crate time,
 * and taking one when Collect opens the "PromoCrate" crate.
 */
using System;

/// <summary>
/// The promotion crate's button.
/// </summary>
public class GUIPromoCrate : GUIRewardCrate
{
	public static GUIPromoCrate Instance;

	public GUIPromoCrate() : base( "PromoCrate" )
	{
	}

	protected override int Crates { get { return Data.PromoReward.NumberOfCrates; } }
	protected override DateTime NextCrateTime { get { return Data.PromoReward.NextCrateTime; } }
	protected override bool TakeCrate() { return Data.PromoReward.TakeCrate(); }
}
