/*
 * Forces a player's level to the given value through PlayerInfo.ForceLevel; the base class handles
 * loading and saving.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_SetLevel : ToolProcess_PlayerModification
{
    private int _newLevel;

    public ToolProcess_SetLevel(string playerId, int level) : base(playerId)
    {
        _newLevel = level;
    }

    public override string GetUIDescription()
    {
        return "Set Player Level";
    }

    protected override void ModifyPlayer(Player player)
    {
        player.PlayerInfo.ForceLevel(_newLevel);
    }
}
