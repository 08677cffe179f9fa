/*
 * Computes an integer percentage from 0 to 100: the summed levels of owned cards divided by the
 * summed upgrade-level counts of all cards. Time-limited cards (arena -1) are left out of both
 * sums. The denominator is computed once and kept in maxResult for the life of the process.
 */
using UnityEngine;

/// <summary>
/// Player progress
/// </summary>
public static class PlayerProgress
{
    /// <summary>
    /// Zero doubles as "not yet computed".
    /// </summary>
    static float maxResult = 0.0f;

    public static float CalculateProgress(Player player)
    {
        float progress = 0;

        // Calculate how far the player is through the arena's content
        if (maxResult == 0)
        {
            int numCards = GameData<GameData_Cards>.Instance.NumCards;
            for (int index = 0; index < numCards; ++index)
            {
                EntityDefinition def = GameData<GameData_Cards>.Instance.GetCard(index);

                // don't count time-limited cards, e.g. Treek
                if (def.ArenaUnlockDefinition.Arena != -1)
                {
                    maxResult += GetMaxLevel(def);
                }
            }
        }

        int numOwnedCards = player.NumOwnedCards;
        for (int index = 0; index < numOwnedCards; ++index)
        {
            Card card = player.GetOwnedCard(index);

            // don't count time-limited cards, e.g. Treek
            if (card.CardDefinition.ArenaUnlockDefinition.Arena != -1)
            {
                progress += card.Level;
            }
        }

        // Example: owned levels summing to 30 against a maximum of 120 give 0.25, which becomes
        // 25.
        progress /= maxResult;

        progress = Mathf.Clamp01(progress);
        progress *= 100;
        // Truncates rather than rounds: 37.9 becomes 37.
        progress = (int)progress;

        return progress;
    }

    static int GetMaxLevel(EntityDefinition cardDefinition)
    {
        RarityUpgradeDefinition rarityUpgradeDefinition = cardDefinition.RarityDefinition.RarityUpgradeDefinition;
        // A card's maximum level is the number of its upgrade levels.
        return rarityUpgradeDefinition.UpgradeLevels.Length;
    }
}
