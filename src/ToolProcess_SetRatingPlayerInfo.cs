/*
 * Sets the rating on the Player object's PlayerRating, so unlike ToolProcess_SetRating it goes
 * through the player load, CRC and save cycle.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_SetRatingPlayerInfo : ToolProcess_PlayerModification
{
    private int _rating;

    public ToolProcess_SetRatingPlayerInfo(string playerId,  int rating) : base(playerId)
    {
        _rating = rating;
    }

    public override string GetUIDescription()
    {
        return "Update Player Info";
    }

    protected override void ModifyPlayer(Player player)
    {
        player.PlayerRating.RatingValue = _rating;
    }
}
