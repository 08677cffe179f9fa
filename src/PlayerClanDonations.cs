using System.Collections.Generic;

/// <summary>
/// How many cards the player has given each clan member, by the member's player id.
/// </summary>
public class PlayerClanDonations : Dictionary<string, int>
{
}
