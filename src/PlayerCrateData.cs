/*
 * Mirrors the player's crate state onto a DatabaseObject: a battle-crate index, four reward or
 * crate objects each under its own child key, and four pending-crate slots under "PendingCrate0"
 * to "PendingCrate3". Save calls into the reward objects, which Load creates, so those fields must
 * be set before Save runs.
 */
using PlayerIOClient;

public class PlayerCrateData
{
    public int NextBattleCrateIndex;
    public ReinforcementsReward ReinforcementsReward;
    public FreeReward FreeReward;
    public PromoReward PromoReward;
    public PromoCrate PromoCrate;
    /// <summary>
    /// The array length sets both the slot count and the key names used by Save and Load.
    /// </summary>
    public PendingCrate[] CrateSlots = new PendingCrate[4];

    public void Save(DatabaseObject cratesData)
    {
        cratesData.Set("NextBattleCrateIndex", NextBattleCrateIndex);
        ReinforcementsReward.Save(cratesData.GetObjectOrAdd("Reinforcements"));
        FreeReward.Save(cratesData.GetObjectOrAdd("Free"));
        PromoReward.Save(cratesData.GetObjectOrAdd("Promo"));
        PromoCrate.Save(cratesData.GetObjectOrAdd("Promo2"));

        for (int crateSlot = 0; crateSlot < CrateSlots.Length; crateSlot++)
        {
            string slotString = "PendingCrate" + crateSlot;
            if (CrateSlots[crateSlot] != null)
            {
                DatabaseObject pendingCrateData = cratesData.GetObjectOrAdd(slotString);
                CrateSlots[crateSlot].Save(pendingCrateData);
            }
            else
            {
                // Removing the key for an empty slot stops a crate saved earlier from coming back
                // on the next Load.
                cratesData.Remove(slotString);
            }
        }
    }

    public void Load(DatabaseObject cratesData)
    {
        DatabaseObject reinforcementsData = cratesData.GetObjectOrEmpty("Reinforcements");
        ReinforcementsReward = new ReinforcementsReward(reinforcementsData);
        DatabaseObject freeData = cratesData.GetObjectOrEmpty("Free");
        FreeReward = new FreeReward(freeData);
        PromoReward = new PromoReward(cratesData.GetObjectOrEmpty("Promo"));
        PromoCrate = new PromoCrate(cratesData.GetObjectOrEmpty("Promo2"));

        // Assign all empty crates first
        for (int crateSlot = 0; crateSlot < CrateSlots.Length; crateSlot++)
        {
            CrateSlots[crateSlot] = null;
            string slotString = "PendingCrate" + crateSlot;
            // GetObject returns null for a missing key, and null here marks an empty slot. The
            // reward objects above use GetObjectOrEmpty instead.
            DatabaseObject pendingCrateData = cratesData.GetObject(slotString);
            if (pendingCrateData != null)
            {
                CrateSlots[crateSlot] = new PendingCrate(pendingCrateData);
            }
            else
            {
                CrateSlots[crateSlot] = null;
            }
        }
        
        NextBattleCrateIndex = cratesData.GetInt("NextBattleCrateIndex", 0);
    }
}
