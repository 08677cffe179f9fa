/*
 * A shop offer built on a card id. It tracks how many copies remain and how many were bought,
 * prices the next copy from its rarity's definition, and takes level and copy count from the
 * player's own card with the same id. Save and the database constructor round-trip these fields.
 */
#region

using PlayerIOClient;
using UnityEngine;
using UnityEngine.Analytics;

#endregion

public class PurchaseableCard : Card
{
    private int _numberPurchased;

    private int _numberRemaining;
    private string _ownedCardId;

    public PurchaseableCard(DatabaseObject cardData)
        : base(cardData)
    {
        // If NumberRemaining is missing, it reads as 0.
        _numberRemaining = cardData.GetInt("NumberRemaining", 0);
        _numberPurchased = cardData.GetInt("NumberPurchased");
        _ownedCardId = cardData.GetString("OwnedCard", string.Empty);
    }

    public PurchaseableCard(string id, int numberOfCards = 0)
        : base(id, numberOfCards)
    {
        // A new offer starts with the definition's Count of copies and no purchases.
        _numberRemaining = numberOfCards;
        _numberPurchased = 0;
        _ownedCardId = id;
    }


    public void Save(DatabaseObject cardData)
    {
        base.Save(cardData);
        cardData.Set("NumberPurchased", _numberPurchased);
        cardData.Set("NumberRemaining", _numberRemaining);
        cardData.Set("OwnedCard", _ownedCardId);
    }

    public int GetPurchaseCost()
    {
        PurchasableCardDefinition definition =
            GameData<GameData_PurchasableCardDefinitions>.Instance.GetDefinition(CardDefinition.RarityDefinition.Rarity);
        // The price grows with each purchase, since the count already bought feeds CardCost.
        return definition.CardCost(_numberPurchased);
    }

    public override int Level
    {
        // The setter ignores its value. The level always follows the player's owned card, or is 1
        // if the player does not own one.
        set
        {
        }
        get
        {
            Card card = Singleton<PlayerManager>.Instance.DefaultPlayer.GetOwnedCard(_ownedCardId);
            if (card != null)
                return card.Level;
            return 1;
        }
    }

    public override int NumberOfCards
    {
        get
        {
            Card card = Singleton<PlayerManager>.Instance.DefaultPlayer.GetOwnedCard(_ownedCardId);
            if (card != null)
                return card.NumberOfCards;
            return 0;
        }
    }

    public void Purchased()
    {
        // Each purchase moves one copy from remaining to purchased, which raises the next price,
        // and gives the player a single card.
        _numberRemaining--;
        _numberPurchased++;

        Singleton<PlayerManager>.Instance.DefaultPlayer.AddCards(new Card(Id, 1),
            CardStatistics.CardSource.Purchased);
    }

    public int AvaiableCards
    {
        get { return _numberRemaining; }
    }
}
