/*
 * Runs Player.GiveMaxLevels on one player and saves through the shared player modification cycle.
 */
using UnityEngine;

public class ToolProcess_GiveMaxLevels : ToolProcess_PlayerModification
{
	public ToolProcess_GiveMaxLevels( string playerId ) : base( playerId )
	{
	}
		
	public override string GetUIDescription()
	{
		return "Give Max Levels";
	}

    protected override void ModifyPlayer(Player player)
    {
        player.GiveMaxLevels();
    }
}
