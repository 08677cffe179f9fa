/*
 * Overwrites a player's win count with the given value. Other stats are untouched, and the base
 * class does the saving.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_SetPlayerStats : ToolProcess_PlayerModification
{
    private int _winCount;

    public ToolProcess_SetPlayerStats(string playerId,  int winCount) : base(playerId)
    {
        _winCount = winCount;
    }

    public override string GetUIDescription()
    {
        return "Set Player Stats";
    }

    protected override void ModifyPlayer(Player player)
    {
        player.PlayerStats.WinCount = _winCount;
    }
}
