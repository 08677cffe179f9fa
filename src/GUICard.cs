/*
 * Exposes one Card to the UI as named bindings. The constructor registers enum-keyed labels,
 * sprites, states, values and functions, and each resolver casts the incoming int back to its enum
 * and reads the live Card and its CardDefinition. Five of the six resolvers return an empty string
 * when no Card is assigned. Function triggers edit the player's deck, change selections in
 * GUIPlayerDeck, GUIPurchasableCardManager and GUICardInformation, or start a purchase through
 * GUIPlayerPurchase. The purchase success callbacks, UpgradeCard and PurchasedCard, change the
 * card and stamp a frame number that drives the one-frame WasUpgraded and WasPurchased states.
 */
using UnityEngine;

public class GUICard : UIMappings
{
    #region Members

    public const string MappingCategory = "Card";

    /// <summary>
    /// Hashed keys: _sCardNames and _sCardDescriptions select LocalisationManager tables, which are
    /// then queried with _displayId, while the other keys are passed to GUIString to fetch or
    /// format a string.
    /// </summary>
    public static readonly int _sCardNames = StringUID.GenerateUID("CardNames");
    public static readonly int _sCardDescriptions = StringUID.GenerateUID("CardDescriptions");
    public static readonly int _sUICode = StringUID.GenerateUID("UICode");
    public static readonly int _sRankFormat = StringUID.GenerateUID("RankFormat");
    public static readonly int _sMaxCardRank = StringUID.GenerateUID("Card_MaxRank");

    /// <summary>
    /// Format keys whose placeholders receive comma-delimited numbers, such as the owned and
    /// required card counts for Card_OutOfFormat.
    /// </summary>
    public static readonly int _CardCountFormat = StringUID.GenerateUID("Card_OutOfFormat");
    public static readonly int _SCardPromoteCost = StringUID.GenerateUID("Card_PromoteCost");
    public static readonly int _sCardPromoteRewardXP = StringUID.GenerateUID("Card_PromoteXPReward");

    public static readonly int _CardAvailableCountFormat = StringUID.GenerateUID("Card_AvailableCountFormat");
    public static readonly int _CardFoundInFormat = StringUID.GenerateUID("Card_FoundInFormat");

    /// <summary>
    /// _displayId caches the UID of the card's Id for name and description lookups. The two
    /// notification fields hold Time.frameCount stamps that GetCardState compares with the current
    /// frame.
    /// </summary>
    private Card _card = null;
    private int _displayId = 0;
    private int _upgradedNotification = 0;
    private int _purchasedNotification = 0;

    #endregion

    #region Constructor and Registration

    /// <summary>
    /// Builds an instance only so that its constructor's bindings are registered under the "Card"
    /// category; unlike GUICardInformation, no static instance is kept.
    /// </summary>
    public static void RegisterUIMappings()
    {
        GUICard CardMappings = new GUICard();
        CardMappings.RegisterMappings(MappingCategory);
        CardMappings = null;
    }

    /// <summary>
    /// Each Add call pairs an enum type with its resolver. The rarity and coming-soon tables list
    /// the strings the resolvers can return for those states.
    /// </summary>
    public GUICard()
    {
        AddLabels(typeof(Labels), GetLabel, null);
        AddSprites(typeof(Models), GetModel);
        AddStates(typeof(CardStates), GetBooleanStateTable<CardStates>(), GetCardState);
        AddStates(typeof(RarityState), new string[][] { new string[] { "Common", "Rare", "Epic", "Legendary" } }, GetRarityState);
        AddStates(typeof(ComingSoonState), new string[][] { new string[] { "Available", "ReleaseIsAnnounced", "ReleaseIsHidden" } }, GetComingSoonState);
        AddValues(typeof(Values), GetValues, null);
        AddFunctions(typeof(Function), ExecuteGUICard);
    }

    #endregion

    #region Properties

    public Card Card
    {
        get { return this._card; }
        // Setting the card also refreshes _displayId, the key for name and description lookups,
        // and a null card resets it to 0. Assign through this property so the two stay in step.
        set
        {
            this._card = value;

            if (this._card != null)
            {
                this._displayId = StringUID.GenerateUID(this._card.Id);
            }
            else
            {
                this._displayId = 0;
            }
        }
    }

    /// <summary>
    /// When true, the CanUpgrade state and ShowRankAndCount report Disabled, and GUICardInformation
    /// builds stats without the upgrade preview flag.
    /// </summary>
    public bool HideRankAndCount { get; set; }

    /// <summary>
    /// Looked up by the UID of the card Id; with no card the key is 0.
    /// </summary>
    public string CardDescription
    {
        get { return Singleton<LocalisationManager>.Instance.GetTable(_sCardDescriptions).GetString(this._displayId); }
    }

    #endregion

    #region Value Cashing

    /// <summary>
    /// Resolves a Labels id to display text, leaving an empty string when no card is set or an
    /// optional definition the label needs is absent.
    /// </summary>
    private string GetLabel(int label)
    {
        string result = string.Empty;

        if (this.Card != null)
        {
            switch ((Labels)label)
            {
                case Labels.TimeTillAvailable:
                    if ((this.Card.CardDefinition != null) && (this.Card.CardDefinition.ReleaseDateDefinition != null))
                    {
                        result = GUIString.GetFormattedTime(this.Card.CardDefinition.ReleaseDateDefinition.Countdown);
                    }
                    break;
                case Labels.FoundIn:
                    if ((this.Card.CardDefinition != null) && (this.Card.CardDefinition.ArenaUnlockDefinition != null))
                    {
                        // ArenaUnlockDefinition.Arena is the arena id whose GUIArena name is
                        // shown; an arena the manager does not return leaves the label empty.
                        GUIArena Arena = GUIArenaManager.Instance.GetArena(this.Card.CardDefinition.ArenaUnlockDefinition.Arena);

                        if (Arena != null)
                        {
                            result = Arena.ArenaName;
                        }
                    }
                    break;
                case Labels.Name:
                    result = Singleton<LocalisationManager>.Instance.GetTable(_sCardNames).GetString(this._displayId);
                    break;
                case Labels.ShortName:
                    // Looks up a key formed from the card Id plus "_short". If the table returns
                    // null or an empty string, the full name is used instead.
                    int ShortNameUID = StringUID.GenerateUID(this._card.Id + "_short");
                    string ShortNameString = Singleton<LocalisationManager>.Instance.GetTable(_sCardNames).GetString(ShortNameUID);

                    if (!string.IsNullOrEmpty(ShortNameString))
                    {
                        result = ShortNameString;
                    }
                    else
                    {
                        result = Singleton<LocalisationManager>.Instance.GetTable(_sCardNames).GetString(this._displayId);
                    }
                    break;
                case Labels.Description:
                    result = this.CardDescription;
                    break;
                case Labels.Cost:
                    if (this.Card.CardDefinition != null)
                    {
                        result = this.Card.CardDefinition.CostDefinition.Cost.ToString();
                    }
                    break;
                case Labels.Rank:
                    int Level = this.Card.Level;

                    // Level also serves as an index into UpgradeLevels, so a Level equal to the
                    // array length means fully upgraded. With five entries, Level 3 shows the rank
                    // format and Level 5 shows the max-rank string.
                    if (Level < this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition.UpgradeLevels.Length)
                    {
                        result = GUIString.FormatString(_sRankFormat, this.Card.Level.ToString());
                    }
                    else
                    {
                        result = GUIString.GetString(_sMaxCardRank);
                    }
                    break;
                case Labels.RankValue:
                    result = this.Card.Level.ToString();
                    break;
                case Labels.CardCount:
                    RarityUpgradeDefinition RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                    Level = this.Card.Level;

                    // Below max, the label shows owned cards out of the cards required for the
                    // next upgrade. With Level 2, 30 cards owned and
                    // UpgradeLevels[2].CardsRequired of 50, it formats 30 and 50. At max, only the
                    // owned count is shown.
                    if (Level < RarityUpgrade.UpgradeLevels.Length)
                    {
                        result = GUIString.FormatString(_CardCountFormat, GUIString.CommaDelimit(this.Card.NumberOfCards), GUIString.CommaDelimit(RarityUpgrade.UpgradeLevels[Level].CardsRequired));
                    }
                    else
                    {
                        result = GUIString.CommaDelimit(this.Card.NumberOfCards);
                    }
                    break;
                // Only PurchaseableCard instances carry purchase data; for any other card,
                // PurchaseCardCount and PurchaseCost stay empty.
                case Labels.PurchaseCardCount:
                    PurchaseableCard PurchaseCard = this.Card as PurchaseableCard;

                    if (PurchaseCard != null)
                    {
                        result = GUIString.FormatString(_CardAvailableCountFormat, GUIString.CommaDelimit(PurchaseCard.AvaiableCards));
                    }
                    break;
                case Labels.PurchaseCost:
                    PurchaseCard = this.Card as PurchaseableCard;

                    if (PurchaseCard != null)
                    {
                        result = GUIString.CommaDelimit(PurchaseCard.GetPurchaseCost());
                    }
                    break;
                case Labels.PromoteCost:
                    RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                    Level = this.Card.Level;

                    // The supplies cost and XP reward of the next upgrade both come from
                    // UpgradeLevels[Level]; at max level both labels are empty.
                    if (Level < RarityUpgrade.UpgradeLevels.Length)
                    {
                        result = GUIString.FormatString(_SCardPromoteCost, GUIString.CommaDelimit(RarityUpgrade.UpgradeLevels[Level].SuppliesRequired));
                    }
                    break;
                
                case Labels.PromoteRewardXP:
                    RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                    Level = this.Card.Level;

                    if (Level < RarityUpgrade.UpgradeLevels.Length)
                    {
                        result = GUIString.FormatString(_sCardPromoteRewardXP, GUIString.CommaDelimit(RarityUpgrade.UpgradeLevels[Level].XPReward));
                    }
                    break;

                // Each sound label yields the sound's Id string, or stays empty when that sound is
                // not set.
                case Labels.SelectionSound:
                    if (this.Card.CardDefinition != null && this.Card.CardDefinition.DeployDefinition.SelectSound != null)
                        result = this.Card.CardDefinition.DeployDefinition.SelectSound.Id;
                    break;

                case Labels.DeploymentSound:
                    if (this.Card.CardDefinition != null && this.Card.CardDefinition.DeployDefinition.DeploySound != null)
                        result = this.Card.CardDefinition.DeployDefinition.DeploySound.Id;
                    break;

                case Labels.RevealSound:
                    if (this.Card.CardDefinition != null && this.Card.CardDefinition.RevealDefinition.RevealSound != null)
                        result = this.Card.CardDefinition.RevealDefinition.RevealSound.Id;
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Produces the fill for the card-count progress bar. Unlike the other resolvers, it does not
    /// check for a null card, so it needs an assigned card with a full rarity definition chain.
    /// </summary>
    private float GetValues(int value)
    {
        float result = 0.0f;

        switch ((Values)value)
        {
            case Values.CardCountProgress:
                RarityUpgradeDefinition RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                int Level = this.Card.Level;

                // The ratio of owned to required cards goes through ClampNormalisedAnimation; for
                // example, 30 of 50 gives 0.6. At max level, 1.0 is passed so the bar reads full.
                if (Level < RarityUpgrade.UpgradeLevels.Length)
                {
                    result = GUIHelper.ClampNormalisedAnimation((float)this.Card.NumberOfCards / (float)RarityUpgrade.UpgradeLevels[Level].CardsRequired);
                }
                else
                {
                    result = GUIHelper.ClampNormalisedAnimation(1.0f);
                }
                break;
        }

        return result;
    }

    private string GetRarityState(int state)
    {
        string result = string.Empty;

        if (this.Card != null)
        {
            switch ((RarityState)state)
            {
                case RarityState.Rarity:
                    // The int value of the rarity enum indexes RarityDefinition.RarityStrings.
                    result = RarityDefinition.RarityStrings[(int)this.Card.CardDefinition.RarityDefinition.Rarity];
                    break;
            }
        }

        return result;
    }

    private string GetComingSoonState(int state)
    {
        string result = string.Empty;

        if (this.Card != null)
        {
            switch ((ComingSoonState)state)
            {
                case ComingSoonState.IsComingSoon:
                    if ((this.Card.CardDefinition != null) && (this.Card.CardDefinition.ReleaseDateDefinition != null))
                    {
                        ReleaseDateDefinition release = this.Card.CardDefinition.ReleaseDateDefinition;

                        // The checks run in order. A deliberately unknown date is hidden even
                        // after the countdown ends. Otherwise a running countdown is announced or
                        // hidden according to ReleaseDateAnnounced, and an ended countdown or a
                        // missing release definition means Available. For example, Countdown 0
                        // with DateUnknownOnPurpose true still yields ReleaseIsHidden.
                        if (release.DateUnknownOnPurpose == true)
                        {
                            result = "ReleaseIsHidden";
                        }
                        else if (release.Countdown > 0)
                        {
                            if (release.ReleaseDateAnnounced == true)
                            {
                                result = "ReleaseIsAnnounced";
                            }
                            else
                            {
                                result = "ReleaseIsHidden";
                            }
                        }
                        else
                        {
                            result = "Available";
                        }
                    }
                    else
                    {
                        result = "Available";
                    }
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Each state answers "Enabled" or "Disabled"; with no card, every state returns an empty
    /// string.
    /// </summary>
    private string GetCardState(int state)
    {
        string result = string.Empty;

        if (this.Card != null)
        {
            switch ((CardStates)state)
            {
                case CardStates.DeckSelected:
                    // Compares GUICard references, so only the wrapper that ran SelectCard is
                    // highlighted, not every wrapper of the same card.
                    if (GUIPlayerDeck.Instance.SelectedCard == this)
                    {
                        result = "Enabled";
                    }
                    else
                    {
                        result = "Disabled";
                    }
                    break;

                case CardStates.CanUpgrade:
                    if (this.Card.CanUpgrade == true && this.HideRankAndCount == false)
                    {
                        result = "Enabled";
                    }
                    else
                    {
                        result = "Disabled";
                    }
                    break;

                case CardStates.AvailableToPurchase:
                    PurchaseableCard PurchaseCard = this.Card as PurchaseableCard;

                    if (PurchaseCard != null && PurchaseCard.AvaiableCards > 0)
                    {
                        result = "Enabled";
                    }
                    else
                    {
                        result = "Disabled";
                    }
                    break;

                case CardStates.IsMaxLevel:
                    RarityUpgradeDefinition RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                    int Level = this.Card.Level;

                    if (Level < RarityUpgrade.UpgradeLevels.Length)
                    {
                        result = "Disabled";
                    }
                    else
                    {
                        result = "Enabled";
                    }
                    break;

                case CardStates.WasUpgraded:
                    // UpgradeCard stamps the frame after it runs, and PurchasedCard stamps the
                    // frame it runs in, so each of these states is Enabled for exactly one frame.
                    if (this._upgradedNotification == Time.frameCount)
                    {
                        result = "Enabled";
                    }
                    else
                    {
                        result = "Disabled";
                    }
                    break;

                case CardStates.WasPurchased:
                    if (this._purchasedNotification == Time.frameCount)
                    {
                        result = "Enabled";
                    }
                    else
                    {
                        result = "Disabled";
                    }
                    break;

                case CardStates.ShowRankAndCount:
                    result = (this.HideRankAndCount == false) ? "Enabled" : "Disabled";
                    break;

                case CardStates.LockOutByArenaLevel:
                    // Defaults to locked. It unlocks only when the player's rating and the card's
                    // unlock arena are both known and the card's arena is at or below the
                    // player's. For example, card arena 3 with player arena 2 stays Enabled.
                    result = "Enabled";

                    if (Singleton<PlayerManager>.Instance.DefaultPlayer != null &&
                        Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating != null &&
                        this.Card.CardDefinition != null &&
                        this.Card.CardDefinition.ArenaUnlockDefinition != null)
                    {
                        int cardArena = this.Card.CardDefinition.ArenaUnlockDefinition.Arena;
                        int playerArena = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena;

                        if (cardArena <= playerArena)
                        {
                            result = "Disabled";
                        }
                    }
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the asset name string that ModelDefinition holds for the requested model.
    /// </summary>
    private string GetModel(int model)
    {
        string result = string.Empty;

        if (this.Card != null)
        {
            switch ((Models)model)
            {
                case Models.CardArt:
                    result = this.Card.CardDefinition.ModelDefinition.CardArt;
                    break;

                case Models.BattleModel:
                    result = this.Card.CardDefinition.ModelDefinition.Model;
                    break;

                case Models.WorldModel:
                    result = this.Card.CardDefinition.ModelDefinition.WorldModel;
                    break;
            }
        }

        return result;
    }

    #endregion

    #region Function Triggers

    /// <summary>
    /// Dispatches a Function id from the UI. Most cases read the default player, GUIPlayerDeck or
    /// the card's definitions directly, so these must be loaded when a function fires.
    /// </summary>
    private void ExecuteGUICard(int function)
    {
        switch ((Function)function)
        {
            case Function.ReplaceCard:
                // ReplaceCard completes a pending UseCard: this wrapper is the deck card that was
                // clicked, and it is swapped with the card parked in GUIPlayerDeck.UseCard. The
                // pending choice is then cleared, a save requested and the deck view resynced.
                if (GUIPlayerDeck.Instance.UseCard != null)
                {
                    Player CurrentPlayer = Singleton<PlayerManager>.Instance.DefaultPlayer;
                    Deck CurrentDeck = CurrentPlayer.CurrentDeck;

                    CurrentDeck.SwapCard(this.Card, GUIPlayerDeck.Instance.UseCard.Card);
                    GUIPlayerDeck.Instance.UseCard = null;
                    CurrentPlayer.RequestSave();

                    GUIPlayerDeck.Instance.SyncCards();
                }
                break;

            case Function.UseCard:
                Player CurrPlayer = Singleton<PlayerManager>.Instance.DefaultPlayer;
                Deck CurrDeck = CurrPlayer.CurrentDeck;

                // Below 8 cards the card is added at once; otherwise this wrapper is parked as
                // UseCard until the player picks a deck card, which triggers ReplaceCard.
                if (CurrDeck.GetNumCards() < 8)
                {
                    CurrDeck.AddCard(this.Card);
                    CurrPlayer.RequestSave();

                    GUIPlayerDeck.Instance.SyncCards();
                }
                else
                {
                    GUIPlayerDeck.Instance.UseCard = this;
                }
                break;

            case Function.CancelUseCard:
                GUIPlayerDeck.Instance.UseCard = null;
                break;

            case Function.SelectCard:
                GUIPlayerDeck.Instance.SelectedCard = this;
                break;

            case Function.SelectPurchaseCard:
                // Shows stats at the card's current level and records this wrapper as the shop
                // selection.
                GUICardInformation.Instance.SelectCard(this, this.Card.Level);
                GUIPurchasableCardManager.Instance.SelectedCard = this;
                break;

            case Function.DeselectCard:
                if (GUIPlayerDeck.Instance.SelectedCard == this)
                {
                    GUIPlayerDeck.Instance.SelectedCard = null;
                }
                break;

            case Function.ShowInfo:
                GUICardInformation.Instance.SelectCard(this, this.Card.Level);
                break;

            case Function.StartReplay:
                // Replay assets are loaded by the path "UnitReplays/" plus the card Id; HideReplay
                // loads the same asset to pass to EndReplay.
                UnitInformationReplay replayData = ResourceUtil.Load("UnitReplays/" + this.Card.Id) as UnitInformationReplay;
                Singleton<UnitInformationManager>.Instance.StartReplay(replayData);
                break;

            case Function.HideReplay:
                if (Singleton<UnitInformationManager>.Instance != null)
                {
                    UnitInformationReplay replayData2 = ResourceUtil.Load("UnitReplays/" + this.Card.Id) as UnitInformationReplay;
                    Singleton<UnitInformationManager>.Instance.EndReplay(replayData2);
                }
                break;

            case Function.DisplayCardDiscovery:
                GUICardDiscoveryManager.Instance.SetLastDiscoveredCard(this.Card);
                GUIHelper.SetUIVisible("CardUnlock", true);
                break;

            case Function.ShowBaseInfo:
                // Shows base stats at level 1 instead of the owned level.
                GUICardInformation.Instance.SelectCard(this, 1);
                break;

            case Function.RequestDonation:
                // The donation limit depends on the player's current arena and the card's rarity.
                int playerArena = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena;
                int donationLimit = GameData<GameData_Clan>.Instance.GetDonationReceiveLimit(playerArena, Card.CardDefinition.RarityDefinition.Rarity);
                Singleton<PlayerManager>.Instance.DefaultPlayer.Clan.Management.CreateDonation(Card.Id, donationLimit);
                break;
            case Function.UpgradeCard:
                RarityUpgradeDefinition RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

                int Level = this.Card.Level;

                // Only starts paying the supplies for the next upgrade; the level changes later in
                // the UpgradeCard callback handed to GUIPlayerPurchase.
                GUIPlayerPurchase.Purchase(RarityUpgrade.UpgradeLevels[Level].SuppliesRequired, 0, this.UpgradeCard, null);
                break;

            case Function.PurchaseCard:
                PurchaseableCard PurchaseCard = this.Card as PurchaseableCard;

                if (PurchaseCard != null)
                {
                    // Selects the card for the info panel before the purchase starts;
                    // PurchasedCard is the success callback.
                    GUICardInformation.Instance.SelectCard(this, this.Card.Level);
                    GUIPlayerPurchase.Purchase(PurchaseCard.GetPurchaseCost(), 0, this.PurchasedCard, null);
                }
                break;
        }
    }

    /// <summary>
    /// Success callback for PurchaseCard: it stamps the current frame for WasPurchased before
    /// telling the card it was bought.
    /// </summary>
    private void PurchasedCard()
    {
        this._purchasedNotification = Time.frameCount;

        PurchaseableCard PurchaseCard = this.Card as PurchaseableCard;

        if (PurchaseCard != null)
        {
            PurchaseCard.Purchased();
        }
    }

    /// <summary>
    /// Success callback for the UpgradeCard function. The card cost and XP are read from
    /// UpgradeLevels[Level] before Level is incremented, because after that the index points at the
    /// following upgrade. For example, at Level 2 it uses UpgradeLevels[2].CardsRequired cards,
    /// moves to Level 3 and awards UpgradeLevels[2].XPReward.
    /// </summary>
    private void UpgradeCard()
    {
        RarityUpgradeDefinition RarityUpgrade = this.Card.CardDefinition.RarityDefinition.RarityUpgradeDefinition;

        int Level = this.Card.Level;

        int NumCardsRequired = RarityUpgrade.UpgradeLevels[Level].CardsRequired;
        int XPReward = RarityUpgrade.UpgradeLevels[Level].XPReward;

        // The card edits sit between ValidateCRC and UpdateCRC, so the player's CRC is checked
        // before the change and recomputed after it.
        Singleton<PlayerManager>.Instance.DefaultPlayer.CRC.ValidateCRC();
        this.Card.UseCards(NumCardsRequired, CardStatistics.CardGiven.Upgraded);
        this.Card.Level += 1;
        Singleton<PlayerManager>.Instance.DefaultPlayer.CRC.UpdateCRC(false);

        // Refreshes the info panel so its stats reflect the new level.
        GUICardInformation.Instance.SelectCard(this, this.Card.Level);

        Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.AddXP(XPReward);
        Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();

        Singleton<AchievementManager>.Instance.RequestUpdate();
        // Stamped as the next frame, so WasUpgraded reads Enabled on the frame after this one, not
        // on this one.
        this._upgradedNotification = Time.frameCount + 1;
    }

    #endregion

    #region Special UI States

    /// <summary>
    /// The resolvers cast incoming ints to these enums, so each member's position is the id its
    /// resolver receives.
    /// </summary>
    private enum CardStates
    {
        DeckSelected,
        CanUpgrade,
        AvailableToPurchase,
        IsMaxLevel,
        WasUpgraded,
        WasPurchased,
        ShowRankAndCount,
        LockOutByArenaLevel
    }

    private enum ComingSoonState
    {
        IsComingSoon
    }

    /// <summary>
    /// Ids handled by ExecuteGUICard; every member has a case there.
    /// </summary>
    private enum Function
    {
        UseCard,
        ReplaceCard,
        CancelUseCard,
        SelectCard,
        DeselectCard,
        SelectPurchaseCard,
        PurchaseCard,
        ShowInfo,
        StartReplay,
        HideReplay,
        UpgradeCard,
        RequestDonation,
        ShowBaseInfo,
        DisplayCardDiscovery
    }

    #endregion

    #region Labels

    /// <summary>
    /// FoundIn and TimeTillAvailable depend on optional definitions and stay empty when those are
    /// absent.
    /// </summary>
    private enum Labels
    {
        Name,
        ShortName,
        Description,
        Cost,
        Rank,
        RankValue,
        CardCount,
        PurchaseCardCount,
        PurchaseCost,
        PromoteCost,
        PromoteRewardXP,
        SelectionSound,
        DeploymentSound,
        RevealSound,

        FoundIn,
        TimeTillAvailable
    }
    #endregion

    #region Models

    private enum Models
    {
        CardArt,
        BattleModel,
        WorldModel
    }

    #endregion

    #region Values

    private enum Values
    {
        CardCountProgress,
    }

    #endregion

    #region States

    private enum RarityState
    {
        Rarity,
    }

    #endregion
}
