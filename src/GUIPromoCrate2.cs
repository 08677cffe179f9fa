using System;

/// <summary>
/// The second promotion crate's button: one crate waits once its store product has unlocked it;
/// Unlock buys that product.
/// </summary>
public class GUIPromoCrate2 : GUIRewardCrate
{
	public static GUIPromoCrate2 Instance;

	private enum Function
	{
		Unlock
	}

	public GUIPromoCrate2() : base( "PromoCrate2" )
	{
		AddFunctions( typeof( Function ), function => Store.Instance.Purchase( GameData<GameData_IAPs>.Instance.GetPromoCrateUnlockIAP( 0 ).StoreIdentifier ) );
	}

	protected override int Crates { get { return Data.PromoCrate.Unlocked ? 1 : 0; } }
	protected override DateTime NextCrateTime { get { return ServerAPI_Time.Now; } }

	protected override bool TakeCrate()
	{
		bool unlocked = Data.PromoCrate.Unlocked;
		Data.PromoCrate.Unlocked = false;
		return unlocked;
	}
}
