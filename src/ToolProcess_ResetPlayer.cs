/*
 * Resets one player's cards and decks; loading and saving are handled by
 * ToolProcess_PlayerModification.
 */
using UnityEngine;

public class ToolProcess_ResetPlayer : ToolProcess_PlayerModification
{
	public ToolProcess_ResetPlayer( string playerId ) : base( playerId )
	{
    }

    public override string GetUIDescription()
    {
        return "Reset player";
    }

    protected override void ModifyPlayer( Player player )
    {
        player.ResetCardsAndDecks();
    }
}
