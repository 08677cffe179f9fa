/*
 * Unlocks all cards for one player through Player.UnlockAllCards and saves through the shared
 * player modification cycle.
 */
using UnityEngine;

public class ToolProcess_UnlockAllCards : ToolProcess_PlayerModification
{
	public ToolProcess_UnlockAllCards( string playerId ) : base( playerId )
	{
	}
		
	public override string GetUIDescription()
	{
		return "Unlock Cards";
	}
	
	protected override void ModifyPlayer( Player player )
	{
		player.UnlockAllCards();
	}
}
