/*
 * Builds analytics events for game moments such as errors, focus changes, clan actions, level-ups,
 * match stages, crate openings, UI taps and currency transactions, and hands each one to
 * EventCache.TriggerOrCacheEvent. Every event starts from GenericEvent.Generate. Once
 * DeltaDNALogin reports initialization, Generate stamps shared context onto the event: client and
 * data versions, the default player's balances, rating, level and clan state, and the player's
 * card collection. Each event class then adds its own parameters. TransactionEvent keeps static
 * receipt fields that GoldTransactionValidation fills and the next Transaction call consumes and
 * clears, so receipt data must be supplied before the purchase it belongs to is reported.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DeltaDNA;
using UnityEngine;

namespace DeltaDNASystem
{
    /// <summary>
    /// Reports a generic error with a type and an optional subtype and message; the optional parts
    /// default to empty strings, so the event always carries all three parameters.
    /// </summary>
    class ErrorEvent
    {
        public static void Send(string errorType, string errorSubType = "", string errorMessage = "")
        {
            GameEvent eventBuilder = GenericEvent.Generate("error");
            eventBuilder.AddParam("errorType", errorType);
            eventBuilder.AddParam("errorSubType", errorSubType);
            eventBuilder.AddParam("errorMessage", errorMessage);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    /// <summary>
    /// Reports the application gaining or losing focus, sent as entry "in" for true and "out" for
    /// false.
    /// </summary>
    public class FocusEvent
    {
        public static void Send(bool hasFocus)
        {
            GameEvent eventBuilder = GenericEvent.Generate("focus");
            eventBuilder.AddParam("entry", (hasFocus) ? "in": "out");
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class GenericEvent
    {
        /// <summary>
        /// Returns a new event named eventName, or addToThisEvent when one is passed, in which case
        /// eventName is ignored. Before DeltaDNALogin reports initialization nothing is added, so
        /// early events carry only what their callers add. After it, clientVersion is always added;
        /// player stats only when the default player exists and is Ready; dataVersion only when a
        /// GameDataManager instance exists; and the collection unless addCollection is false. Every
        /// caller in this file keeps that default, so each event here includes the collection once
        /// initialized.
        /// </summary>
        public static GameEvent Generate(string eventName, GameEvent addToThisEvent = null, bool addCollection = true)
        {
            GameEvent eventBuilder = addToThisEvent ?? new GameEvent(eventName);

            if (DeltaDNALogin.HasBeenInitialized())
            {
                Player defaultPlayer = Singleton<PlayerManager>.Instance.DefaultPlayer;

                eventBuilder.AddParam("clientVersion", DDNA.Instance.ClientVersion);
                if (defaultPlayer != null && defaultPlayer.Ready)
                {
                    eventBuilder.AddParam("sessionHours", defaultPlayer.PlayerStats.TotalMinutes / 60);
                    eventBuilder.AddParam("uniqueDays", defaultPlayer.PlayerStats.TotalUniqueDaysPlayed);
                    eventBuilder.AddParam("retentionDays", PlayerMetrics.CalculateRetentionDays());
                    eventBuilder.AddParam("userSupplyBalance", defaultPlayer.Currency.Supplies);
                    eventBuilder.AddParam("userGoldBalance", defaultPlayer.Currency.Premium);
                    eventBuilder.AddParam("goldPurchased", defaultPlayer.PlayerStats.PremiumPurchased);
                    eventBuilder.AddParam("arenaLvl", defaultPlayer.PlayerRating.Arena);
                    eventBuilder.AddParam("userScore", defaultPlayer.PlayerRating.RatingValue);
                    eventBuilder.AddParam("userLevel", defaultPlayer.PlayerInfo.Level);
                    eventBuilder.AddParam("userXP", defaultPlayer.PlayerInfo.XP);
                    // clanMember is the boolean's string form ("True" or "False"), not a bool
                    // value. The rank below also needs ClanMemberInfo, so a member without it gets
                    // clanMember but no clanMemberRank.
                    eventBuilder.AddParam("clanMember", (defaultPlayer.Clan != null).ToString());
                    if (defaultPlayer.Clan != null && defaultPlayer.ClanMemberInfo != null)
                    {
                        eventBuilder.AddParam("clanMemberRank", defaultPlayer.ClanMemberInfo.MemberRank.ToString());
                    }
                }

                if (Singleton<GameDataManager>.Instance != null)
                {
                    eventBuilder.AddParam("dataVersion", Singleton<GameDataManager>.Instance.DataVersion);
                }

                if (addCollection)
                {
                    // AddCollection adds the default player's collection fields and returns the
                    // same builder it was given.
                    eventBuilder = EventUtils.AddCollection(eventBuilder);
                }
            }

            return eventBuilder;
        }
    }

    public class KickedClanEvent
    {
        /// <summary>
        /// Reports the given player's removal from their clan. Nothing is sent unless the player is
        /// Ready and the clan's Information and Rating are both Ready. The player id and level
        /// identify the kicked member, and the clan fields describe the clan they were in.
        /// </summary>
        public static void Send(Player player)
        {
            if (player.Ready)
            {
                Clan clan = player.Clan;
                string playerId = player.Id;
                int level = player.PlayerInfo.Level;

                if (clan.Information.Ready && clan.Rating.Ready)
                {
                    GameEvent eventBuilder = GenericEvent.Generate("kickedClan");
                    eventBuilder.AddParam("clanName", clan.Information.Name);
                    eventBuilder.AddParam("clanMembers", clan.Information.NumMembers);
                    eventBuilder.AddParam("clanRanking", clan.Rating.Rating);
                    eventBuilder.AddParam("userIDKicked", playerId);
                    eventBuilder.AddParam("levelUserKicked", level);
                    EventCache.TriggerOrCacheEvent(eventBuilder);
                }
            }
        }
    }

    public class LeaveClanEvent
    {
        /// <summary>
        /// Reports leaving a clan with the caller's reason string. Like the other clan events, it
        /// sends nothing while the clan's Information or Rating is not Ready.
        /// </summary>
        public static void Send(Clan clan, string type)
        {
            if (clan.Information.Ready && clan.Rating.Ready)
            {
                GameEvent eventBuilder = GenericEvent.Generate("leaveClan");
                eventBuilder.AddParam("clanName", clan.Information.Name);
                eventBuilder.AddParam("clanMembers", clan.Information.NumMembers);
                eventBuilder.AddParam("clanRanking", clan.Rating.Rating);
                eventBuilder.AddParam("leavingReason", type);
                EventCache.TriggerOrCacheEvent(eventBuilder);
            }
        }
    }

    public class LevelUpEvent
    {
        /// <summary>
        /// Sends the event even when the default player is missing or not Ready; the event then
        /// lacks levelUpName, which otherwise holds the player's level as a string.
        /// </summary>
        public static void Send()
        {
            GameEvent eventBuilder = GenericEvent.Generate("levelUp");
            Player defaultPlayer = Singleton<PlayerManager>.Instance.DefaultPlayer;
            if (defaultPlayer != null && defaultPlayer.Ready)
            {
                eventBuilder.AddParam("levelUpName", defaultPlayer.PlayerInfo.Level.ToString());
            }
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class MatchEndedEvent
    {
        /// <summary>
        /// Reports the end of the current BattleManager game with the caller's result and star
        /// count. It also adds the match id and both decks through AddDeck; the opponent's deck
        /// fields and user id are added only when the enemy player is Ready.
        /// </summary>
        public static void Send(string matchResult, int starsCount)
        {
            GameEvent eventBuilder = GenericEvent.Generate("matchEnded");
            eventBuilder.AddParam("matchResult", matchResult);
            eventBuilder.AddParam("stars", starsCount);
            string matchId = Singleton<BattleManager>.Instance.CurrentGame.MatchId;
            eventBuilder.AddParam("matchID", matchId);
            Player opponentPlayer = Singleton<BattleManager>.Instance.CurrentGame.EnemyPlayer;
            eventBuilder = EventUtils.AddDeck(eventBuilder, opponentPlayer);
            if (opponentPlayer != null && opponentPlayer.Ready)
            {
                eventBuilder.AddParam("opponentUserID", opponentPlayer.Id);
            }
            // Any game type other than ranked multiplayer (pvp) or plain multiplayer (friendly) is
            // reported as training.
            string matchType = "training";
            switch (Singleton<BattleManager>.Instance.CurrentGame.MatchType)
            {
                case BattleRoom.GameType.MultiplayerRanked:
                    matchType = "pvp";
                    break;
                case BattleRoom.GameType.Multiplayer:
                    matchType = "friendly";
                    break;
            }
            eventBuilder.AddParam("matchType", matchType);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class MatchLoadedEvent
    {
        /// <summary>
        /// Reports matchmaking completion from the result object. The queue time is cast to int,
        /// dropping any fractional part, and the opponent is reported by its ResultOpponent value.
        /// </summary>
        public static void Send(MatchMakingResult result)
        {
            GameEvent eventBuilder = GenericEvent.Generate("matchLoaded");
            eventBuilder.AddParam("loadingTime", (int)result.TimeInQueueMilliseconds);
            eventBuilder.AddParam("opponentScore", result.ResultOpponentRating);
            eventBuilder.AddParam("opponentUserID", result.ResultOpponent);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class MatchStartedEvent
    {
        /// <summary>
        /// Carries the same payload as MatchEndedEvent minus result and stars: match id, decks,
        /// opponent id when Ready, and the matchType mapping, in which unlisted game types fall
        /// back to training.
        /// </summary>
        public static void Send()
        {
            GameEvent eventBuilder = GenericEvent.Generate("matchStarted");
            string matchId = Singleton<BattleManager>.Instance.CurrentGame.MatchId;
            eventBuilder.AddParam("matchID", matchId);
            Player opponentPlayer = Singleton<BattleManager>.Instance.CurrentGame.EnemyPlayer;
            eventBuilder = EventUtils.AddDeck(eventBuilder, opponentPlayer);
            if (opponentPlayer != null && opponentPlayer.Ready)
            {
                eventBuilder.AddParam("opponentUserID", opponentPlayer.Id);
            }
            string matchType = "training";
            switch (Singleton<BattleManager>.Instance.CurrentGame.MatchType)
            {
                case BattleRoom.GameType.MultiplayerRanked:
                    matchType = "pvp";
                    break;
                case BattleRoom.GameType.Multiplayer:
                    matchType = "friendly";
                    break;
            }
            eventBuilder.AddParam("matchType", matchType);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class OpenCrateEvent
    {
        /// <summary>
        /// Tallies cards per rarity across the crate's rewards and reports the three totals.
        /// Rewards with no Card are skipped, and rarities other than Common, Rare and Epic fall
        /// through the switch uncounted. For example, rewards of 3 common, 2 common and 1 epic card
        /// give totals of 5, 0 and 1.
        /// </summary>
        public static void Send(string crateId, List<CrateReward> rewards)
        {
            int commonCards = 0;
            int rareCards = 0;
            int epicCards = 0;

            foreach (CrateReward reward in rewards)
            {
                if (reward.Card != null)
                {
                    switch (reward.Card.CardDefinition.RarityDefinition.Rarity)
                    {
                        case RarityDefinition.RarityType.Common:
                            commonCards += reward.NumberOfCards;
                            break;
                        case RarityDefinition.RarityType.Rare:
                            rareCards += reward.NumberOfCards;
                            break;
                        case RarityDefinition.RarityType.Epic:
                            epicCards += reward.NumberOfCards;
                            break;
                    }
                }
            }

            SendEvent(crateId, commonCards, rareCards, epicCards);
        }

        /// <summary>
        /// Sends the openCrate event, reporting the crate id as productID.
        /// </summary>
        static void SendEvent(string productId, int commonCards, int rareCards, int epicCards)
        {
            GameEvent eventBuilder = GenericEvent.Generate("openCrate");
            eventBuilder.AddParam("productID", productId);
            eventBuilder.AddParam("commonLooted", commonCards);
            eventBuilder.AddParam("rareLooted", rareCards);
            eventBuilder.AddParam("epicLooted", epicCards);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class PlayerErrorEvent
    {
        /// <summary>
        /// Reports a network connection issue, using the enum member's name as errorType.
        /// </summary>
        public static void Send(NetworkErrorHandling.ConnectionIssue connectionIssue, string errorMessage)
        {
            GameEvent eventBuilder = GenericEvent.Generate("playerError");
            eventBuilder.AddParam("errorType", connectionIssue.ToString());
            eventBuilder.AddParam("errorMessage", errorMessage);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    class PlayerIOErrorEvent
    {
        /// <summary>
        /// Logs the failure to the Unity console, then forwards it as an error event of type
        /// playerio_error. The error subtype is the failing method's declaring type full name
        /// joined to the method name with a dot.
        /// </summary>
        public static void Send(MethodBase method, PlayerIOClient.PlayerIOError error)
        {
            Debug.Log("server_error " + method.DeclaringType.FullName + "." + method.Name + " " + error.Message);
            ErrorEvent.Send("playerio_error", method.DeclaringType.FullName + "." + method.Name, error.Message);
        }

        /// <summary>
        /// Overload for callers without a MethodBase; the caller's reason string takes the place of
        /// the method name in both the log line and the error subtype.
        /// </summary>
        public static void Send(string callingReason, PlayerIOClient.PlayerIOError error)
        {
            Debug.Log("server_error " + callingReason + " " + error.Message);
            ErrorEvent.Send("playerio_error", callingReason, error.Message);
        }
    }

    public class RequestClanEvent
    {
        /// <summary>
        /// Reports a request to join the given clan with its name, member count and rating, only
        /// once both Information and Rating are Ready.
        /// </summary>
        public static void Send(Clan clan)
        {
            if (clan.Information.Ready && clan.Rating.Ready)
            {
                GameEvent eventBuilder = GenericEvent.Generate("requestClan");
                eventBuilder.AddParam("clanName", clan.Information.Name);
                eventBuilder.AddParam("clanMembers", clan.Information.NumMembers);
                eventBuilder.AddParam("clanRanking", clan.Rating.Rating);
                EventCache.TriggerOrCacheEvent(eventBuilder);
            }
        }
    }

    public class SearchingMatchEvent
    {
        /// <summary>
        /// Reports the time spent searching for a match; the float is truncated toward zero, so
        /// 12.9 becomes 12.
        /// </summary>
        public static void Send(float timeSearching)
        {
            GameEvent eventBuilder = GenericEvent.Generate("searchingMatch");
            eventBuilder.AddParam("searchingTime", (int)timeSearching);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    /// <summary>
    /// Builds transaction events for purchases of gold, supplies, cards, crates and alliances.
    /// Every path ends in Transaction, which nests the spent and received currencies and items into
    /// productsSpent and productsReceived maps.
    /// </summary>
    public class TransactionEvent
    {
        /// <summary>
        /// Receipt details for the next transaction. Each stays null until
        /// GoldTransactionValidation sets it, and Transaction resets it to null after adding it.
        /// </summary>
        static string _validationTransactionServer;
        static string _validationTransactionID;
        static string _validationTransactionReceipt;
        static string _validationTransactionReceiptSignature;

        public static void Send()
        {
        }

        /// <summary>
        /// Provide transaction receipt information for the next purchase transaction, allowing it to be verified.
        /// </summary>
        /// <param name="transactionServer">The store provider.</param>
        /// <param name="transactionID">The order or transaction ID.</param>
        /// <param name="transactionReceipt">The receipt data.</param>
        /// <param name="transactionReceiptSignature">Optional signature data.</param>
        public static void GoldTransactionValidation(string transactionServer, string transactionID, string transactionReceipt, string transactionReceiptSignature = null)
        {
            // These values are held only until the next Transaction call of any kind, not just a
            // gold purchase. Call this just before the matching purchase is reported; calling it
            // twice overwrites the earlier values.
            _validationTransactionServer = transactionServer;
            _validationTransactionID = transactionID;
            _validationTransactionReceipt = transactionReceipt;
            _validationTransactionReceiptSignature = transactionReceiptSignature;
        }

        public static void Purchase(int suppliesCost, int premiumCost, Action callback, bool refund = false)
        {
            // Works out what was bought from the callback's target type and method name: a card
            // purchase or upgrade, a supplies pack, a crate purchase or hurry, or clan creation. A
            // callback that matches none of these sends nothing. Supply packs go to
            // PurchaseSupplies, which takes the gold cost as the price and ignores both
            // suppliesCost and refund.
            if (callback.Target.GetType() == typeof(GUICard) && callback.Method.Name == "PurchasedCard")
            {
                PurchaseItem("purchase_card", "Card", suppliesCost, premiumCost, (callback.Target as GUICard).Card.Id, 1, refund);
            }
            else if (callback.Target.GetType() == typeof(GUICard) && callback.Method.Name == "UpgradeCard")
            {
                PurchaseItem("promote_card", "Card", suppliesCost, premiumCost, (callback.Target as GUICard).Card.Id, 1, refund);
            }
            else if (callback.Target.GetType() == typeof(GUISuppliesIAP) && callback.Method.Name == "Purchased")
            {
                PurchaseSupplies(premiumCost, (callback.Target as GUISuppliesIAP).IAP.Id, (callback.Target as GUISuppliesIAP).IAP.SuppliesAmount);
            }
            else if (callback.Target.GetType() == typeof(GUICrate) && callback.Method.Name == "Purchased")
            {
                PurchaseItem("purchase_crate", "Crate", suppliesCost, premiumCost, (callback.Target as GUICrate).CrateDefinition.Id, 1, refund);
            }
            else if (callback.Target.GetType() == typeof(GUICrate) && callback.Method.Name == "CollectCrate")
            {
                PurchaseItem("hurry_crate", "Crate", suppliesCost, premiumCost, (callback.Target as GUICrate).CrateDefinition.Id, 1, refund);
            }
            else if (callback.Target.GetType() == typeof(GUIClanCreation) && callback.Method.Name == "CreateClanCallback")
            {
                // Clan creation has no item id, so the literal Alliance is used as the item name.
                PurchaseItem("purchase_alliance", "Alliance", suppliesCost, premiumCost, "Alliance", 1, refund);
            }
        }

        public static void PurchaseIAP(PremiumIAP iap)
        {
            // Reports a real-money gold purchase, reading the localized price and currency code
            // from the store by the product's index.
            int index = Store.Instance.GetProductIndex(iap.StoreIdentifier);
            float currencyAmount = Store.Instance.GetProductPrice(index);
            string currencyType = Store.Instance.GetProductPriceLocale(index);
            string itemId = iap.ReportingId;
            int itemGoldAmount = iap.PremiumAmount;
            // The price is converted to whole cents, rounded to nearest: a price of 2.507 gives
            // (int)(250.7 + 0.5) = 251. An empty locale string is reported as Unknown.
            Dictionary<string, object> realCurrencySpent = new Dictionary<string, object>()
            {
                { "realCurrencyAmount", (int)((currencyAmount * 100) + 0.5f) },
                { "realCurrencyType", (currencyType != string.Empty) ? currencyType : "Unknown" },
            };
            Dictionary<string, object> virtualCurrencyReceived = new Dictionary<string, object>()
            {
                { "virtualCurrencyName", "Gold" },
                { "virtualCurrencyAmount", itemGoldAmount },
                { "virtualCurrencyType", "PREMIUM" },
            };
            Transaction("purchase_gold", itemId, realCurrencySpent, null, virtualCurrencyReceived, null, null, "PURCHASE");
        }

        public static void PurchaseSupplies(int goldPaid, string packageId, int suppliesReceived)
        {
            // Gold spent and supplies received are both virtual currencies, labelled PREMIUM and
            // GRIND, the same labels PurchaseItems uses.
            Dictionary<string, object> premiumCurrencySpent = new Dictionary<string, object>()
            {
                { "virtualCurrencyName", "Gold" },
                { "virtualCurrencyAmount", goldPaid },
                { "virtualCurrencyType", "PREMIUM" },
            };
            Dictionary<string, object> suppliesCurrencyReceived = new Dictionary<string, object>()
            {
                { "virtualCurrencyName", "Supplies" },
                { "virtualCurrencyAmount", suppliesReceived },
                { "virtualCurrencyType", "GRIND" },
            };
            Transaction("purchase_supply", packageId, null, premiumCurrencySpent, suppliesCurrencyReceived, null, null, "PURCHASE");
        }

        static void PurchaseItem(string eventName, string itemType, int suppliesPaid, int premiumPaid, string itemReceivedId, int amount, bool refund = false)
        {
            // Wraps one item in the nested shape Transaction expects: an array of maps, each
            // holding an item map with name, amount and type.
            Dictionary<string, object>[] itemsReceived = new Dictionary<string, object>[]
            {
                new Dictionary<string, object>
                {
                    { "item", new Dictionary<string, object>
                        {
                            { "itemName", itemReceivedId },
                            { "itemAmount", amount },
                            { "itemType", itemType },
                        }
                    }
                }
            };
            PurchaseItems(eventName, suppliesPaid, premiumPaid, itemsReceived, refund);
        }

        static void PurchaseItems(string eventName, int suppliesPaid, int premiumPaid,
                                  Dictionary<string, object>[] itemsReceived,
                                  bool refund = false)
        {
            Dictionary<string, object> virtualCurrencySpent = new Dictionary<string, object>();
            {
                // Only one currency is reported: gold whenever premiumPaid is above zero,
                // otherwise supplies, even when suppliesPaid is also zero.
                if (premiumPaid > 0)
                {
                    virtualCurrencySpent.Add("virtualCurrencyName", "Gold");
                    virtualCurrencySpent.Add("virtualCurrencyAmount", premiumPaid);
                    virtualCurrencySpent.Add("virtualCurrencyType", "PREMIUM");
                }
                else
                {
                    virtualCurrencySpent.Add("virtualCurrencyName", "Supplies");
                    virtualCurrencySpent.Add("virtualCurrencyAmount", suppliesPaid);
                    virtualCurrencySpent.Add("virtualCurrencyType", "GRIND");
                }
            }
            // The product id is the single item's name, or Multiple when the array holds more or
            // fewer than one item. A refund reverses the flow: the currency becomes received
            // instead of spent, the items become spent instead of received, and the type becomes
            // SALE instead of PURCHASE.
            Transaction(eventName, (itemsReceived.Length == 1) ? (itemsReceived[0]["item"] as Dictionary<string, object>)["itemName"] as string : "Multiple",
                null, (!refund) ? virtualCurrencySpent : null, (!refund) ? null : virtualCurrencySpent,
                (!refund) ? null : itemsReceived, (!refund) ? itemsReceived : null,
                (!refund) ? "PURCHASE" : "SALE");
        }

        static void Transaction(string transactionName, string productId,
                                Dictionary<string, object> realCurrencySpent,
                                Dictionary<string, object> virtualCurrencySpent,
                                Dictionary<string, object> virtualCurrencyReceived,
                                Dictionary<string, object>[] itemsSpent,
                                Dictionary<string, object>[] itemsReceived, string transactionType)
        {
            // productsSpent and productsReceived are always added, even when empty. A currency map
            // is included only if it has all its required keys, and a virtual currency is wrapped
            // in a one-element array under virtualCurrency.
            GameEvent eventBuilder = GenericEvent.Generate("transaction");
            {
                Dictionary<string, object> productsSpent = new Dictionary<string, object>();
                {
                    eventBuilder.AddParam("productsSpent", productsSpent);
                    if (realCurrencySpent != null &&
                        realCurrencySpent.ContainsKey("realCurrencyAmount") &&
                        realCurrencySpent.ContainsKey("realCurrencyType"))
                    {
                        productsSpent.Add("realCurrency", realCurrencySpent);
                    }
                    if (virtualCurrencySpent != null &&
                        virtualCurrencySpent.ContainsKey("virtualCurrencyName") &&
                        virtualCurrencySpent.ContainsKey("virtualCurrencyAmount") &&
                        virtualCurrencySpent.ContainsKey("virtualCurrencyType"))
                    {
                        Dictionary<string, object>[] virtualCurrenciesSpent = new Dictionary<string, object>[]
                        {
                            new Dictionary<string, object>
                            {
                                { "virtualCurrency", virtualCurrencySpent }
                            },
                        };
                        productsSpent.Add("virtualCurrencies", virtualCurrenciesSpent);
                    }
                }
                Dictionary<string, object> productsReceived = new Dictionary<string, object>();
                {
                    eventBuilder.AddParam("productsReceived", productsReceived);
                    if (virtualCurrencyReceived != null &&
                        virtualCurrencyReceived.ContainsKey("virtualCurrencyName") &&
                        virtualCurrencyReceived.ContainsKey("virtualCurrencyAmount") &&
                        virtualCurrencyReceived.ContainsKey("virtualCurrencyType"))
                    {
                        Dictionary<string, object>[] virtualCurrenciesReceived = new Dictionary<string, object>[]
                        {
                            new Dictionary<string, object>
                            {
                                { "virtualCurrency", virtualCurrencyReceived }
                            },
                        };
                        productsReceived.Add("virtualCurrencies", virtualCurrenciesReceived);
                    }
                }
                // Item arrays are added as given, with no key checks.
                if (itemsSpent != null)
                {
                    productsSpent.Add("items", itemsSpent);
                }
                if (itemsReceived != null)
                {
                    productsReceived.Add("items", itemsReceived);
                }
            }
            // productID is left out when the caller passes null.
            if (productId != null)
            {
                eventBuilder.AddParam("productID", productId);
            }
            // Each stored receipt field is added once and then cleared, so it attaches to this
            // transaction only. Fields that GoldTransactionValidation left null, such as an
            // omitted signature, are skipped.
            if (_validationTransactionServer != null)
            {
                eventBuilder.AddParam("transactionServer", _validationTransactionServer);
                _validationTransactionServer = null;
            }
            if (_validationTransactionID != null)
            {
                eventBuilder.AddParam("transactionID", _validationTransactionID);
                _validationTransactionID = null;
            }
            if (_validationTransactionReceipt != null)
            {
                eventBuilder.AddParam("transactionReceipt", _validationTransactionReceipt);
                _validationTransactionReceipt = null;
            }
            if (_validationTransactionReceiptSignature != null)
            {
                eventBuilder.AddParam("transactionReceiptSignature", _validationTransactionReceiptSignature);
                _validationTransactionReceiptSignature = null;
            }
            eventBuilder.AddParam("transactionType", transactionType);
            eventBuilder.AddParam("transactionName", transactionName);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class TutorialEvent
    {
        /// <summary>
        /// Reports tutorial progress by the definition's id and the caller's step label.
        /// </summary>
        public static void Send(TutorialDefinition tutorialDefinition, string tutorialStep)
        {
            DeltaDNA.GameEvent eventBuilder = GenericEvent.Generate("tutorial");
            eventBuilder.AddParam("tutorialDefinition", tutorialDefinition.Id);
            eventBuilder.AddParam("tutorialStep", tutorialStep);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }

    public class UiInteractionEvent
    {
        /// <summary>
        /// Maximum number of characters kept for both the UI element name and its location path.
        /// </summary>
        public const int trimLength = 72;
        public static void Send(GameObject gameObject, string action)
        {
            // Reports a UI action on a game object. The name of the nearest GUIGroup ancestor
            // becomes UIType, or Unknown when there is none.
            GUIGroup hubGroup = gameObject.FindInParents<GUIGroup>();
            string hubName = (hubGroup != null) ? hubGroup.name : "Unknown";
            string fullName = gameObject.GetPath();
            // The hierarchy path is split 72 characters from its end: the tail becomes the name,
            // and the rest, cut to its last 72 characters, becomes the location. A 100-character
            // path gives a 72-character name and a 28-character location. A 200-character path
            // gives location characters 56 to 127. A path of 72 or fewer characters becomes the
            // whole name, with location /.
            string naming = fullName.Length > trimLength ? fullName.Substring(fullName.Length - trimLength) : fullName;
            string location = fullName.Length > trimLength ? fullName.Substring(0, fullName.Length - trimLength) : "/";
            location = location.Length > trimLength ? location.Substring(location.Length - trimLength) : location;

            // The battery level is cast to int and sent as charger, alongside the current frame
            // rate.
            int charger = (int)MobileBatteryLife.GetCurrentBatteryLevel();

            GameEvent eventBuilder = GenericEvent.Generate("uiInteraction");
            eventBuilder.AddParam("UILocation", location);
            eventBuilder.AddParam("UIName", naming);
            eventBuilder.AddParam("UIAction", action);
            eventBuilder.AddParam("UIType", hubName);
            eventBuilder.AddParam("fps", Game.Instance.CurrentFPS);
            eventBuilder.AddParam("charger", charger);
            EventCache.TriggerOrCacheEvent(eventBuilder);
        }
    }
}
