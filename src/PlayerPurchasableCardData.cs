/*
 * Saves an epoch value and a list of purchasable cards. Save clears the "Cards" child and rewrites
 * the entries as "Card0", "Card1" and so on. Load rebuilds the list from whatever child objects
 * sit under "Cards", in enumeration order.
 */
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

public class PlayerPurchasableCardData
{
    public long CurrentEpoch;
    public List<PurchaseableCard> PurchasableCards = new List<PurchaseableCard>();

    public void Save(DatabaseObject purchaseCardData)
    {
        purchaseCardData.Set("CurrentEpoch", CurrentEpoch);
        DatabaseObject cardsData = purchaseCardData.GetObjectOrAdd("Cards");

        SaveCards(cardsData);
    }

    void SaveCards(DatabaseObject cardsData)
    {
        // Clearing drops entries left over from an earlier, longer list.
        cardsData.Clear();
        for (int index = 0; index < PurchasableCards.Count; index++)
        {
            DatabaseObject entryData = cardsData.GetObjectOrAdd("Card" + index);
            PurchasableCards[index].Save(entryData);
        }
    }

    public void Load(DatabaseObject purchaseCardData)
    {
        // Cleared up front, so a missing "Cards" object leaves the list empty.
        PurchasableCards.Clear();
        CurrentEpoch = purchaseCardData.GetLong("CurrentEpoch", 0);
        DatabaseObject cardsData = purchaseCardData.GetObject("Cards");
        LoadCards(cardsData);
    }

    public int NumCards
    {
        get { return PurchasableCards.Count; }
    }

    public PurchaseableCard GetCard(int index)
    {
        return PurchasableCards[index];
    }

    void LoadCards(DatabaseObject cardsData)
    {
        if (cardsData == null) return;
        PurchasableCards.Clear();

        foreach (var kvp in cardsData)
        {
            DatabaseObject entryData = kvp.Value as DatabaseObject;
            // Each child value is cast with as and handed to the PurchaseableCard constructor.
            PurchasableCards.Add(new PurchaseableCard(entryData));
        }
    }
}
