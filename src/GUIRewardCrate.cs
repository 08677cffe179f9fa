using System;

/// <summary>
/// A reward crate's button on the crates screen: the crates waiting, the time to the next, and
/// Collect, which opens a waiting crate at once at the player's arena.
/// </summary>
public abstract class GUIRewardCrate : UIMappings
{
	private enum Values
	{
		Crates
	}

	private enum Labels
	{
		TimeToNext
	}

	private enum Function
	{
		Collect
	}

	protected GUIRewardCrate( string crateId )
	{
		AddValues( typeof( Values ), value => Crates );
		AddLabels( typeof( Labels ), label => GUIString.GetFormattedTime( (int)( NextCrateTime - ServerAPI_Time.Now ).TotalSeconds ) );
		AddFunctions( typeof( Function ), function =>
		{
			if( TakeCrate() )
			{
				Singleton<CrateManager>.Instance.GenerateReward( GameData<GameData_Crates>.Instance.GetCrate( crateId ), Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena );
			}
		} );
	}

	protected static PlayerCrateData Data
	{
		get { return Singleton<CrateManager>.Instance.PlayerData; }
	}

	protected abstract int Crates { get; }
	protected abstract DateTime NextCrateTime { get; }
	protected abstract bool TakeCrate();
}
