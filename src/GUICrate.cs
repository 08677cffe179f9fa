using System;
using UnityEngine;

/// <summary>
/// A crate on the crates screen: a crate in one of the player's slots, which is unlocked, hurried
/// and collected, or a crate of the shop, which is bought and opened at once.
/// </summary>
public class GUICrate : UIMappings
{
	public PendingCrate Crate;

	private enum Labels
	{
		TimeLeft,
		PurchaseCost,
		HurryCost
	}

	private enum States
	{
		Unlock
	}

	private enum Function
	{
		StartUnlock,
		Collect,
		Hurry,
		Purchase
	}

	public GUICrate()
	{
		AddLabels( typeof( Labels ), GetLabel );
		AddStates( typeof( States ), new string[][] { new string[] { "Locked", "Opening", "Unlocked" } }, state => !Crate.Opening ? "Locked" : Crate.IsUnlocked ? "Unlocked" : "Opening" );
		AddFunctions( typeof( Function ), ExecuteGUICrate );
	}

	public CrateDefinition CrateDefinition
	{
		get { return Crate.Definition; }
	}

	/// <summary>
	/// The whole open duration until the crate starts opening, then what is left of it.
	/// </summary>
	private int SecondsLeft
	{
		get { return Crate.Opening ? Math.Max( (int)Math.Ceiling( ( Crate.OpenTime - ServerAPI_Time.Now ).TotalSeconds ), 0 ) : CrateDefinition.OpenDuration; }
	}

	private int PurchaseCost
	{
		get { return CrateDefinition.CrateArenaData[Math.Max( 1, Math.Min( Crate.Arena, CrateDefinition.CrateArenaData.Length ) ) - 1].PurchaseCost; }
	}

	private int HurryCost
	{
		get { return (int)Math.Ceiling( CurveData<CurveData_TimeGoldCost>.Instance.Evaluate( SecondsLeft ) ); }
	}

	private string GetLabel( int label )
	{
		switch( (Labels)label )
		{
			case Labels.TimeLeft:
				return GUIString.GetFormattedTime( SecondsLeft );
			case Labels.PurchaseCost:
				return GUIString.CommaDelimit( PurchaseCost );
			default:
				return GUIString.CommaDelimit( HurryCost );
		}
	}

	private void ExecuteGUICrate( int function )
	{
		switch( (Function)function )
		{
			case Function.StartUnlock:
				if( !Crate.Opening )
				{
					Crate.StartOpening();
					Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
				}
				break;

			case Function.Collect:
				if( Crate.IsUnlocked )
				{
					Singleton<CrateManager>.Instance.CollectCrate( Crate );
				}
				break;

			case Function.Hurry:
				if( !Crate.IsUnlocked )
				{
					GUIPlayerPurchase.Purchase( 0, HurryCost, CollectCrate, null );
				}
				break;

			case Function.Purchase:
				// A cost changed in memory since it was loaded is refused before anything is paid.
				if( CrateDefinition.ValidateCRC() )
				{
					GUIPlayerPurchase.Purchase( PurchaseCost, 0, Purchased, null );
				}
				else
				{
					Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToSave, "Invalid crate memory CRC" );
				}
				break;
		}
	}

	/// <summary>
	/// Purchase callback: the shop's crate opens at once.
	/// </summary>
	private void Purchased()
	{
		Crate.Collect();
	}

	/// <summary>
	/// Hurry callback: the slot's crate unlocks now and is collected.
	/// </summary>
	private void CollectCrate()
	{
		Crate.UnlockNow();
		Singleton<CrateManager>.Instance.CollectCrate( Crate );
	}
}
