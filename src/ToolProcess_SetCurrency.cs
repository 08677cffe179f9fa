/*
 * Overwrites a player's supplies and premium currency with the given values rather than adding to
 * them, and saves through the shared player modification cycle.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_SetCurrency : ToolProcess_PlayerModification
{
    private int _supplies;
    private int _premium;

    public ToolProcess_SetCurrency(string playerId, int supplies, int premium) : base(playerId)
    {
        _supplies = supplies;
        _premium = premium;
    }

    public override string GetUIDescription()
    {
        return "Set Player Currency";
    }

    protected override void ModifyPlayer(Player player)
    {
        player.Currency.Supplies = _supplies;
        player.Currency.Premium = _premium;
    }
}
