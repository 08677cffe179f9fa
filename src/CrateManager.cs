/*
 * Keeps a player's crate slots and turns crates into rewards. RewardBattleCrate fills the first
 * empty slot with the next crate from a looping battle-reward order, CollectCrate takes a crate
 * out of its slot, and GenerateReward rolls a crate's contents and pays them into the default
 * player's cards and currency. Each of these three, when it acts, requests a save and calls
 * GUICrateManager.SyncCrates, so the crate UI follows PlayerData. CrateArenaData holds a crate's
 * per-arena cost and min/max amounts.
 */
using System.Collections.Generic;
using DeltaDNASystem;
using UnityEngine;

public class CrateArenaData
{
    public int PurchaseCost;
    public int SuppliesMin;
    public int SuppliesMax;
    public int PremiumMin;
    public int PremiumMax;
    public int CommonMin;
    public int CommonMax;
    public int RareMin;
    public int RareMax;
    public int EpicMin;
    public int EpicMax;
    public int LegendaryMin;
    public int LegendaryMax;
    public int DisplayCommonMin;
    public int DisplayRareMin;
    public int DisplayEpicMin;
    public int DisplayLegendaryMin;

    public int TotalMinCards
    {
        get
        {
            // Only the Display minimums are summed, not the CommonMin to LegendaryMin fields. For
            // example, display minimums of 3, 1, 0 and 0 give 4.
            return DisplayCommonMin + DisplayRareMin + DisplayEpicMin + DisplayLegendaryMin;
        }
    }
}

public class CrateManager : Singleton<CrateManager>
{
    public PlayerCrateData PlayerData;
    public PendingCrate RewardedCrate;
    /// <summary>
    /// When set, this is used instead of the battle-reward order. RewardBattleCrate reads it but
    /// never clears it.
    /// </summary>
    public static string ForcedCrateReward;

    private List<CrateReward> _currentReward;

    public void Update()
    {
        // Ticks the three timed rewards held in PlayerData.
        PlayerData.FreeReward.Update();
        PlayerData.PromoReward.Update();
        PlayerData.ReinforcementsReward.Update();
    }

    public void CollectCrate(PendingCrate crate)
    {
        // The crate is found by reference. If it is in no slot, nothing is collected, but the save
        // and UI sync below still run.
        for (int i = 0; i < PlayerData.CrateSlots.Length; ++i)
        {
            if (PlayerData.CrateSlots[i] == crate)
            {
                crate.Collect();
                PlayerData.CrateSlots[i] = null;
                break;
            }
        }
        PlayerManager.Instance.DefaultPlayer.RequestSave();
        GUICrateManager.Instance.SyncCrates();
    }

    public List<CrateReward> CurrentReward
    {
        get
        {
            return _currentReward;
        }
    }

    public void GenerateReward(CrateDefinition definition, int arenaLevel)
    {
        // The roll is kept in _currentReward, so CurrentReward returns the latest result. A null
        // result pays nothing and leaves the UI unchanged.
        _currentReward = definition.GenerateReward(arenaLevel);

        if (_currentReward != null)
        {
            foreach (CrateReward reward in _currentReward)
            {
                // Each entry pays exactly one kind, checked in this order: card, then premium,
                // then supplies.
                if (reward.Card != null)
                {
                    reward.NumberOfCards = reward.Card.NumberOfCards;
                    // NumberOfCards is read before AddCards replaces reward.Card through its out
                    // parameter.
                    reward.ExtraCards = PlayerManager.Instance.DefaultPlayer.AddCards(reward.Card, CardStatistics.CardSource.Chest, out reward.Card);

                    if (reward.ExtraCards > 0)
                    {
                        // Cards above the maximum are converted to supplies. For example, with
                        // RewardAboveMax 10 and 3 extra cards, the player gains 30 supplies.
                        reward.ExtraSupplies = reward.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition.RewardAboveMax * reward.ExtraCards;
                        PlayerManager.Instance.DefaultPlayer.Currency.Supplies += reward.ExtraSupplies;
                    }
                }
                else if (reward.Premium != 0)
                {
                    PlayerManager.Instance.DefaultPlayer.Currency.Premium += reward.Premium;
                }
                else if (reward.Supplies != 0)
                {
                    PlayerManager.Instance.DefaultPlayer.Currency.Supplies += reward.Supplies;
                }
            }

            PlayerManager.Instance.DefaultPlayer.RequestSave();
            
            GUICrateManager.Instance.SyncCrates();

            GUIHelper.SetUIVisible("CrateReveal", true);

            OpenCrateEvent.Send(definition.Id, _currentReward);
        }
    }

    public void ClearRewardedCrate()
    {
        RewardedCrate = null;
    }

    public void RewardBattleCrate()
    {
        // The first empty slot is used. If every slot is full, no crate is awarded and the order
        // index does not advance.
        int openIndex = -1;
        for (int i = 0; i < PlayerData.CrateSlots.Length; ++i)
        {
            if (PlayerData.CrateSlots[i] == null)
            {
                openIndex = i;
                break;
            }
        }

        if (openIndex != -1)
        {
            // A forced reward does not advance NextBattleCrateIndex, so the normal order resumes
            // where it left off.
            string battleReward = ForcedCrateReward;

            if (string.IsNullOrEmpty(battleReward))
            {
                // The index wraps around. With 4 entries, an index of 4 resets to 0, entry 0 is
                // awarded and the index becomes 1.
                if (PlayerData.NextBattleCrateIndex >= GameData<GameData_CrateBattleRewardOrder>.Instance.BattleRewardEntries.Count)
                {
                    PlayerData.NextBattleCrateIndex = 0;
                }

                battleReward = GameData<GameData_CrateBattleRewardOrder>.Instance.BattleRewardEntries[PlayerData.NextBattleCrateIndex];
                ++PlayerData.NextBattleCrateIndex;
            }

            // The crate is created for the player's current arena.
            PlayerData.CrateSlots[openIndex] = new PendingCrate(GameData<GameData_Crates>.Instance.GetCrate(battleReward), PlayerManager.Instance.DefaultPlayer.PlayerRating.Arena);
            // RewardedCrate keeps the new crate until ClearRewardedCrate is called.
            RewardedCrate = PlayerData.CrateSlots[openIndex];

            PlayerManager.Instance.DefaultPlayer.RequestSave();
            GUICrateManager.Instance.SyncCrates();
        }
    }
}
