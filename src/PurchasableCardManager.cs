/*
 * Keeps the player's shop offers in step with the current epoch: when the epoch from game data
 * differs from the one stored in PlayerData, the offer list is rebuilt. The rebuild draws a card
 * type for each slot of the current slot group, using the player's arena, and picks a random card
 * of that rarity from the cards available up to that arena. It then syncs the GUI and asks for a
 * save. Each chosen card is removed from the candidate list, so one set never shows the same card
 * twice.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class PurchasableCardManager : Singleton<PurchasableCardManager>
{
    public PlayerPurchasableCardData PlayerData;

    /// <summary>
    /// GenerateNextVisibleCards stores the new epoch, so a change triggers exactly one
    /// regeneration.
    /// </summary>
    public void Update()
    {
        int epoch = GameData<GameData_PurchasableCardEpochs>.Instance.GetCurrentEpoch();
        if (epoch != PlayerData.CurrentEpoch)
        {
            GenerateNextVisibleCards();
            Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
        }
    }

    private void AddPurchasableCard(List<Card> availableCards, RarityDefinition.RarityType rarityLevel, int arenaLevel,
        PurchasableCardDefinition cardType)
    {
        Card card = CardManager.GetRandomCard(availableCards, rarityLevel, arenaLevel);
        if (card != null)
        {
            Card playerCard = Singleton<PlayerManager>.Instance.DefaultPlayer.GetOwnedCard(card.Id);

            int offerNumber = cardType.Count;
            var purchasableCard = new PurchaseableCard(card.Id, offerNumber);
            PlayerData.PurchasableCards.Add(purchasableCard);


            availableCards.Remove(card);
        }
        else
        {
            // If no card of that rarity is left, one rarity lower is tried, down to zero. For
            // example, rarity 2 falls back to 1 and then to 0; if none matches at 0, the slot gets
            // no offer.
            if (rarityLevel > 0)
                AddPurchasableCard(availableCards, --rarityLevel, arenaLevel, cardType);
        }
    }

    private void GenerateNextVisibleCards()
    {
        // Add next set
        PlayerData.CurrentEpoch = GameData<GameData_PurchasableCardEpochs>.Instance.GetCurrentEpoch();
        // Every earlier offer is dropped, including ones that were partly bought.
        PlayerData.PurchasableCards.Clear();

        int arena = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena;
        // AddPurchasableCard shrinks this list as it picks cards, and every slot shares it.
        List<Card> availableCards = Singleton<CardManager>.Instance.GetCardsUptoArena(arena);

        PurchasableCardSlotGroupDefinition slotGroup = GameData<GameData_PurchasableCardPeriods>.Instance.CurrentSlotGroup;

        for (int i = 0; i < slotGroup.SlotTypes.Length; i++)
        {
            PurchasableCardFrequencyDefinition slotType = slotGroup.SlotTypes[i];
            // The frequency tables are zero-based, so arena 1 uses entry 0.
            PurchasableCardDefinition card = slotType.MakeCardTypeChoice(arena - 1);
            AddPurchasableCard(availableCards, card.RarityType, arena, card);
        }

        GUIPurchasableCardManager.Instance.SyncCards();
        Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
    }
}
