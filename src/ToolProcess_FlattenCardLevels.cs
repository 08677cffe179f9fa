/*
 * Applies Player.FlattenCardLevels to one player through the load, modify and save cycle of
 * ToolProcess_PlayerModification.
 */
using UnityEngine;

public class ToolProcess_FlattenCardLevels : ToolProcess_PlayerModification
{
	public ToolProcess_FlattenCardLevels( string playerId ) : base( playerId )
	{
	}
		
	public override string GetUIDescription()
	{
		return "Flatten Card Levels";
	}

    protected override void ModifyPlayer(Player player)
    {
        player.FlattenCardLevels();
    }
}
