/*
 * Keeps one player's persistent record (cards, decks, currency and several sub-records) and syncs
 * it with server storage under named keys. Load clears local data and starts asynchronous requests
 * for the deck record, clan, rating and, for the default player or in tools mode, the last login.
 * UpdateState must then be polled: only once rating, last login and clan are done does it parse
 * the deck record and move Loading to Loaded, and later it runs any requested save. Card changes
 * check the PlayerCRC checksum before editing, refresh it afterwards, and then request a save.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerIOClient;

public class Player
{
	/// <summary>
	/// Both Loaded and Saving count as Ready. Error is set by a failed clan load, a failed storage
	/// load, or a checksum mismatch when saving.
	/// </summary>
	public enum DataState
	{
		Loading,
		Loaded,
		Saving,
		Error,
		Uninitialised
	}

	/// <summary>
	/// Stays Uninitialised until Load is called.
	/// </summary>
	DataState _dataState = DataState.Uninitialised;
	List<Card> _ownedCards = new List<Card>();
	List<Deck> _decks = new List<Deck>();

	readonly PlayerPurchases _playerPurchases = new PlayerPurchases();
	readonly PlayerCrateData _playerCrateData = new PlayerCrateData();
    readonly PlayerPurchasableCardData _playerPurchasableCardData = new PlayerPurchasableCardData();
    readonly PlayerTutorialData _playerTutorialData = new PlayerTutorialData();

    readonly PlayerOptionsData _playerOptionsData = new PlayerOptionsData();

	public string Id;
	/// <summary>
	/// _saveInProgress blocks any new save until the commit reports Loaded. Outside tools mode
	/// UpdateState acts only on _saveRequested; in tools mode it acts only on _toolSaveRequested.
	/// </summary>
	bool _saveInProgress = false;
	bool _saveRequested = false;
	bool _toolSaveRequested = false;

	/// <summary>
	/// Storage record holding the whole player under the "PlayerDecks" table; Save writes every
	/// section into its DatabaseObject and commits it.
	/// </summary>
	StorageCache _deckCache;
	Deck _currentDeck;
	/// <summary>
	/// Commit started by Save; UpdateState polls it while the state is Saving.
	/// </summary>
	StorageCommitRequest _commitRequest;

	readonly PlayerInfo	_playerInfo;
	readonly PlayerRating _playerRating;
    readonly PlayerClanData _playerClanData;
    readonly PlayerStats _playerStats;
    readonly PlayerCRC _playerCRC;
	readonly PlayerCurrency _currency;
	readonly PlayerMobileNotificationsData _playerMobileNotificationsData;
	
	/// <summary>
	/// Created only by Load for the default player or in tools mode; null otherwise, and every user
	/// checks for that.
	/// </summary>
	PlayerLastLogin _playerLastLogin;
	ClanServerRequest_LoadFromPlayer _clanLoader;

	Clan _clan;
	ClanMember _clanMember;

	/// <summary>
	/// These helpers get this player, and PlayerCRC reads currency, info and cards back through it.
	/// </summary>
	public Player()
	{
        _playerCRC = new PlayerCRC(this);
		_playerRating = new PlayerRating(this);
		_playerInfo = new PlayerInfo(this);
        _playerStats = new PlayerStats(this);
        _playerClanData = new PlayerClanData(this);
		_currency = new PlayerCurrency(this);

		_playerMobileNotificationsData = new PlayerMobileNotificationsData(this);
	}

	/// <summary>
	/// Nothing is parsed here; the requests finish asynchronously and UpdateState picks up the
	/// results.
	/// </summary>
	public void Load()
	{
		Reset();
		_deckCache = ServerAPI_Storage.LoadData("PlayerDecks", Id);
		_dataState = DataState.Loading;

		_clanLoader = ServerAPI_Clan.LoadPlayerClan(Id);

		RefreshRating();

		// Last-login tracking applies to the default player, or to any player in tools mode.
		if( Game.Instance.ToolsMode || (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Id == Singleton<PlayerManager>.Instance.DefaultPlayer.Id))
		{
			_playerLastLogin = new PlayerLastLogin(this);
			_playerLastLogin.Load();
		}
	}

	public void RefreshRating()
	{
		_playerRating.Load();
	}

	public bool Ready
	{
		get
		{
			return _dataState == DataState.Loaded || _dataState == DataState.Saving;
		}
	}

	public PlayerCurrency Currency
	{
		get
		{ 
			return _currency;
		}
	}

	public Deck CurrentDeck
	{
		get { return _currentDeck; }
	}


	/// <summary>
	/// Returns false when there is no default player or when this is the default player; for any
	/// other player it reports whether the cached record has expired.
	/// </summary>
	public bool StaleCache
	{
		get
		{
			if( Singleton<PlayerManager>.Instance.DefaultPlayer != null && Id != Singleton<PlayerManager>.Instance.DefaultPlayer.Id)
				return _deckCache.HasCacheTimeExpired;
			else
				return false;
		}
	}

	public DataState State { get { return _dataState; } }

	public PlayerCrateData CrateData
	{
		get { return _playerCrateData; }
	}

	public void ViewDeckObject()
	{
		Singleton<DatabaseViewer>.Instance.Push(_deckCache.DatabaseObject, Id);
	}

	public void ViewRatingObject()
	{
		Singleton<DatabaseViewer>.Instance.Push(_playerRating.RatingCache.DatabaseObject, "Rating");
	}

	// Mobile Notifications data
	public PlayerMobileNotificationsData MobileNotificationsData
	{
		get { return _playerMobileNotificationsData; }
	}

	public PlayerOptionsData OptionsData
	{
		get { return _playerOptionsData; }
	}

	public PlayerInfo PlayerInfo
	{
		get { return _playerInfo; }
	}

	public PlayerClanData PlayerClanData
	{
		get { return _playerClanData; }
	}

	public PlayerStats PlayerStats
	{
		get { return _playerStats; }
	}

	public PlayerLastLogin PlayerLastLogin
	{
		get { return _playerLastLogin; }
	}

	public PlayerRating PlayerRating
	{
		get { return _playerRating; }
	}

	public PlayerPurchases Purchases
	{
		get { return _playerPurchases; }
	}

    public PlayerTutorialData TutorialData
    {
        get { return _playerTutorialData; }
    }

	public Clan Clan
	{
		get { return _clan; }
	}

	public ClanMember ClanMemberInfo
	{
		get { return _clanMember; }
	}

	public PlayerCRC CRC
	{
		get { return _playerCRC; }
	}

	public int NumOwnedCards
	{
		get{ return _ownedCards.Count; }
	}

    /// <summary>
    /// Deletes the stored rating, then loads from an empty record, so Load grants the starting
    /// cards and deck and flags a save. It then repairs the display name: a temporary name becomes
    /// the first linked account's alias, and an empty name falls back to Id.
    /// </summary>
    public void ResetCardsAndDecks()
    {
        Reset();

        ServerAPI_Storage.DeleteData("PlayerRating", Id);
        _playerRating.LoadRating(null);

        Load( null );

        if( PlayerInfo.TemporaryName && PlayerId.PlayerIdManager.Instance.CurrentAccount.UserAccounts.Length > 0 )
        {
            PlayerInfo.SetDisplayName( PlayerId.PlayerIdManager.Instance.CurrentAccount.UserAccounts[0].Alias, false );
        }

        if( string.IsNullOrEmpty(PlayerInfo.DisplayName) )
        {
            PlayerInfo.SetDisplayName(Id, true);
        }

        GUIPlayerDeck.Instance.SyncCards(this);
    }

	/// <summary>
	/// Builds one card per definition, but adds only those not already owned, as donations; owned
	/// cards keep their counts. Each AddCards call does its own checksum check, save request and
	/// GUI sync.
	/// </summary>
	public void UnlockAllCards()
	{
		List<Card> cards = new List<Card>();
		for(int i = 0; i < GameData<GameData_Cards>.Instance.NumCards; ++i)
		{
			EntityDefinition def = GameData<GameData_Cards>.Instance.GetCard(i);
			cards.Add(new Card(def.Id, 1));
		}

		for(int i = 0; i < cards.Count; ++i)
		{
			Card card = GetOwnedCard( cards[i].Id );
			if(card == null)
			{
				AddCards( cards[i], CardStatistics.CardSource.Donation );
			}
		}
	}

	/// <summary>
	/// Validating first latches any earlier mismatch; UpdateCRC afterwards records the new levels
	/// so these edits are not flagged. Each card's level becomes the number of upgrade levels for
	/// its rarity, and the player level becomes the XP table's level count.
	/// </summary>
	public void GiveMaxLevels()
	{
        _playerCRC.ValidateCRC();

		for(int i = 0; i < _ownedCards.Count; ++i)
		{
			_ownedCards[i].Level = _ownedCards[i].CardDefinition.RarityDefinition.RarityUpgradeDefinition.UpgradeLevels.Length;
			_ownedCards[i].SetNonPlayerNumberOfCards(0);
		}

        _playerCRC.UpdateCRC();

		int maxLevel = GameData<GameData_PlayerXP>.Instance.GetNumLevels();
		_playerInfo.ForceLevel( maxLevel );

		RequestSave();
	}

	/// <summary>
	/// Fixed levels by rarity: Common 6, Rare 4, Epic and Legendary 1; any other rarity is left as
	/// it is. The player level is forced to 6.
	/// </summary>
	public void FlattenCardLevels()
	{
        _playerCRC.ValidateCRC();

		for(int i = 0; i < _ownedCards.Count; ++i)
		{
			switch(_ownedCards[i].CardDefinition.RarityDefinition.Rarity)
			{
			case RarityDefinition.RarityType.Common:
				_ownedCards[i].Level = 6;
				break;

			case RarityDefinition.RarityType.Rare:
				_ownedCards[i].Level = 4;
				break;

			case RarityDefinition.RarityType.Epic:
				_ownedCards[i].Level = 1;
				break;

			case RarityDefinition.RarityType.Legendary:
				_ownedCards[i].Level = 1;
				break;

			default:
				break;
			}	
		}

        _playerCRC.UpdateCRC();

		_playerInfo.ForceLevel( 6 );
		RequestSave();
	}

	/// <summary>
	/// Linear search by card id; returns null when the card is not owned. The parameter hides the
	/// Id field inside this method.
	/// </summary>
	public Card GetOwnedCard( string Id )
	{
		for( int i = 0; i < _ownedCards.Count; ++i )
		{
			if( _ownedCards[i].Id == Id )
			{
				return _ownedCards[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Index-based access; PlayerCRC walks cards this way from 0 to NumOwnedCards - 1.
	/// </summary>
	public Card GetOwnedCard( int index )
	{
		return _ownedCards[index];
	}

	string _lastError = string.Empty;

	public string LastError
	{
		get{ return _lastError; }
	}

	/// <summary>
	/// Must be polled. A finished clan load sets the clan and clears the loader. A failed one sets
	/// Error but keeps the loader, so the checks below stay blocked. The deck-record steps run only
	/// when rating is Loaded, last login is absent or Loaded, and the clan loader is cleared.
	/// </summary>
	public void UpdateState()
	{
		_playerRating.UpdateState();
		if( _playerLastLogin != null )
		{
			_playerLastLogin.UpdateState();
		}
		if( _clanLoader != null && _clanLoader.Update() )
		{
			if( _clanLoader.State == ClanServerRequest_Base.LoadState.Complete )
			{
				SetClan( _clanLoader.Result );
				_clanLoader = null;
			}
			else
			{
				_lastError = "Clan load error";
				_dataState = DataState.Error;
			}
		}

		if( _playerRating.State == DataState.Loaded )
		{
			if( _playerLastLogin == null || _playerLastLogin.State == DataState.Loaded )
			{
				if( _clanLoader == null )
				{
					if( _dataState == DataState.Loading)
					{
						// Any other storage state leaves the player in Loading, so the next poll
						// checks again.
						switch( _deckCache.State )
						{
						case ServerAPI_Storage.State.Loaded:
							{
								// Load sets Loaded itself, and it may run the reset flow before
								// this assignment.
								Load( _deckCache.DatabaseObject );
								_dataState = DataState.Loaded;
							}
							break;

						case ServerAPI_Storage.State.Error:
							{
								_lastError = string.Concat("player data ", _deckCache.LastError);
								_dataState = DataState.Error;
							}
							break;
						}
					}
					else if( _dataState == DataState.Saving )
					{
						if( _commitRequest.State == ServerAPI_Storage.State.Loaded )
						{
							_saveInProgress = false;
							_dataState = DataState.Loaded;
						}
						else if( _commitRequest.State == ServerAPI_Storage.State.Error )
						{
							// The state remains Saving after a commit error, so this branch runs
							// again on the next poll.
							NetworkErrorHandling.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToSave, "Save Error" );
						}
					}
					else if( _dataState == DataState.Loaded )
					{
						// In tools mode a plain RequestSave flag is not acted on here.
						if( Game.Instance.ToolsMode )
						{
							if( _toolSaveRequested && !_saveInProgress )
							{
								Save();
							}
						}
						else
						{
							if( _saveRequested && !_saveInProgress )
							{
								Save();
							}
						}
					}
				}
			}
		}
	}

	public int AddCards( string cardId, int count, CardStatistics.CardSource source )
	{
		return AddCards( new Card(cardId, count), source );
	}

	public int AddCards( Card cards, CardStatistics.CardSource source )
	{
		Card ownedCard;
		return AddCards( cards, source, out ownedCard );
	}

    /// <summary>
    /// An unowned card first gets a zero-count entry, is registered as discovered, and shows the
    /// new-card popup for any source except crate rewards. Returns what Card.AddCards reports as
    /// added. A save is requested only for the default player.
    /// </summary>
    public int AddCards(Card cards, CardStatistics.CardSource source, out Card ownedCard)
    {
        CRC.ValidateCRC();
        ownedCard = GetOwnedCard(cards.Id);
        int cardsAdded = 0;
        if (ownedCard == null)
        {
            ownedCard = new Card(cards.Id, 0);
            _ownedCards.Add(ownedCard);
            GUICardDiscoveryManager.Instance.AddNewlyDiscoveredCards(ownedCard);
            if (source != CardStatistics.CardSource.CrateReward)
            {
                GUICardDiscoveryManager.Instance.TriggerNewCardPopupFromPurchase();
            }
        }

        cardsAdded = ownedCard.AddCards(cards.NumberOfCards, source);
        CRC.UpdateCRC();
        RequestSaveIfDefaultPlayer();
        GUIPlayerDeck.Instance.SyncCards(this);

        return cardsAdded;
    }

	/// <summary>
	/// Unowned ids are ignored. The analytics event is sent before the count is deducted.
	/// </summary>
	public void DonatedCards( string cardId, int count )
	{
		Card card = GetOwnedCard(cardId);
		if(card != null)
		{
			DeltaDNASystem.DonateCardEvent.Send( card );
			CRC.ValidateCRC();
			card.UseCards(count, CardStatistics.CardGiven.Donated);
			CRC.UpdateCRC();
			RequestSaveIfDefaultPlayer();
			GUIPlayerDeck.Instance.SyncCards();
		}
	}

    /// <summary>
    /// Clears the cached record, cards, decks, clan, pending clan load and donation contributions.
    /// The other sections are overwritten by the next Load.
    /// </summary>
    void Reset()
    {
		if( _deckCache != null )
		{ 
			_deckCache.Clear();
		}
		_ownedCards.Clear();
		_decks.Clear();
		_currentDeck = null;
		SetClan( null );
		_clanLoader = null;

        this.PlayerClanData.DonationContributions.Clear();
    }

	/// <summary>
	/// A null record is treated as empty. Cards, Decks and Currency use GetObject, and LoadCards
	/// and LoadDecks return early on null. The other sections use GetObjectOrEmpty. Mobile
	/// notifications use GetObjectOrAdd, which adds that section to the record.
	/// </summary>
	public void Load( DatabaseObject data )
	{
		if( data == null )
		{
			data = new DatabaseObject();
		}

		DatabaseObject cardsData = data.GetObject("Cards");
		LoadCards( cardsData );

		DatabaseObject decksData = data.GetObject("Decks");
		// Decks are built from owned cards, so cards must be loaded first.
		LoadDecks( decksData );

		// Currency
		DatabaseObject currencyData = data.GetObject("Currency");
		_currency.LoadCurrency(currencyData);

		DatabaseObject infoData = data.GetObjectOrEmpty("Info");
		_playerInfo.Load(infoData);

		DatabaseObject ratingData = data.GetObjectOrEmpty("Rating");
		_playerRating.Load(ratingData);

        DatabaseObject statsData = data.GetObjectOrEmpty("Statistics");
        _playerStats.Load(statsData);

		DatabaseObject purchaseData = data.GetObjectOrEmpty("Purchases");
		_playerPurchases.Load(purchaseData);

        DatabaseObject clanData = data.GetObjectOrEmpty("ClanData");
        _playerClanData.Load(clanData);

		DatabaseObject crateData = data.GetObjectOrEmpty("Crates");
		_playerCrateData.Load(crateData);

		DatabaseObject purchasableCardData = data.GetObjectOrEmpty("PurchaseCards");
		_playerPurchasableCardData.Load(purchasableCardData);

        DatabaseObject tutorialData = data.GetObjectOrEmpty("Tutorial");
        _playerTutorialData.Load(tutorialData);

        DatabaseObject optionsData = data.GetObjectOrEmpty("OptionsData");
        _playerOptionsData.Load(optionsData);

		DatabaseObject mobileNotifications = data.GetObjectOrAdd("MobileNotificationsData");
		_playerMobileNotificationsData.Load(mobileNotifications);
		
		// Only the default player's sections are handed to the global managers and GUI.
		if( Singleton<PlayerManager>.Instance.DefaultPlayer != null && Id == Singleton<PlayerManager>.Instance.DefaultPlayer.Id )
		{
			Singleton<CrateManager>.Instance.PlayerData = _playerCrateData;
			GUICrateManager.Instance.SyncCrates();
            
			Singleton<PurchasableCardManager>.Instance.PlayerData = _playerPurchasableCardData;
			GUIPurchasableCardManager.Instance.SyncCards();

            Singleton<TutorialManager>.Instance.PlayerData = _playerTutorialData;

            Options.SetPlayerData(_playerOptionsData);
        }

		// A player with no cards gets every starting card, and the first eight also form the
		// single current deck. With 10 starting cards, all 10 are owned and cards 0 to 7 make up
		// the deck.
		if(_ownedCards.Count == 0)
		{
			Card[] cards = Singleton<CardManager>.Instance.GetStartingCards();
			List<Card> buildDeck = new List<Card>();
			foreach(Card card in cards)
			{
				_ownedCards.Add(card);
				if( buildDeck.Count < 8 )
				{
					buildDeck.Add( card );
				}
			}

			_currentDeck = new Deck();
			_decks.Add(_currentDeck);
			_currentDeck.SetupDeck( buildDeck.ToArray() );

			// Makes sure the granted starting cards are saved.
			_saveRequested = true;
		}

		// Forcing clears any latched checksum error and uses the freshly loaded values as the new
		// baseline.
		_playerCRC.UpdateCRC( true );

		_dataState = DataState.Loaded;

        if (_playerTutorialData.PlayerRequiresReset || (this == Singleton<PlayerManager>.Instance.DefaultPlayer && PlayerManager.PerformingPlayerReset))
        {
            // Player needs to go through the tutorial
            if (this == Singleton<PlayerManager>.Instance.DefaultPlayer && PlayerManager.PerformingPlayerReset)
            {
                // Cleared before the reset, so the Load(null) inside ResetCardsAndDecks is not
                // sent back here by this flag.
                PlayerManager.PerformingPlayerReset = false;
            }

            ResetCardsAndDecks();
        }
	}

	/// <summary>
	/// Writes each owned card under its id, reusing an existing child object; stored cards that are
	/// not in the list are left in the record.
	/// </summary>
	void SaveCards( DatabaseObject cardsData )
	{
		foreach( Card card in _ownedCards )
		{
			DatabaseObject cardData = cardsData.GetObject(card.Id);
			if( cardData == null )
			{
				cardData = new DatabaseObject();
				cardsData.Set(card.Id, cardData);
			}
			card.Save( cardData );
		}
	}

	/// <summary>
	/// Same pattern as SaveCards, keyed by deck Id.
	/// </summary>
	void SaveDecks( DatabaseObject decksData )
	{
		if( decksData == null ) return;

		for(int i = 0; i < _decks.Count; ++i)
		{
			DatabaseObject deckData = decksData.GetObject( _decks[i].Id );
			if( deckData == null )
			{
				deckData = new DatabaseObject();
				decksData.Set( _decks[i].Id, deckData );
			}
			_decks[i].Save( deckData );
		}
	}

	/// <summary>
	/// If a save is running, it only sets the request flag again. Otherwise it checks the checksum,
	/// writes every section into the cached root, and starts the commit. Last login saves through
	/// its own storage. On a mismatch the state becomes Error and _saveInProgress stays true, so
	/// later calls only set the flag again.
	/// </summary>
	void Save()
	{
		if(!_saveInProgress)
		{
			if( _playerCRC.ValidateCRC() )
			{
				DatabaseObject root = _deckCache.DatabaseObject;

				DatabaseObject cardsData = root.GetObjectOrAdd("Cards");
				SaveCards( cardsData );

				DatabaseObject decksData = root.GetObjectOrAdd("Decks");
				SaveDecks( decksData );

				DatabaseObject currencyData = root.GetObjectOrAdd("Currency");
				_currency.SaveCurrency(currencyData);
				
				DatabaseObject infoData = root.GetObjectOrAdd("Info");
				_playerInfo.Save(infoData);

				DatabaseObject clanData = root.GetObjectOrAdd("ClanData");
				_playerClanData.Save(clanData);

				DatabaseObject statsData = root.GetObjectOrAdd("Statistics");
				_playerStats.Save(statsData);

				DatabaseObject purchaseData = root.GetObjectOrAdd("Purchases");
				_playerPurchases.Save(purchaseData);

				DatabaseObject ratingData = root.GetObjectOrAdd("Rating");
				_playerRating.Save(ratingData);

				DatabaseObject crateData = root.GetObjectOrAdd("Crates");
				_playerCrateData.Save(crateData);

                DatabaseObject purchasableCardData = root.GetObjectOrAdd("PurchaseCards");
                _playerPurchasableCardData.Save(purchasableCardData);

                DatabaseObject tutorialData = root.GetObjectOrAdd("Tutorial");
                _playerTutorialData.Save(tutorialData);

                DatabaseObject optionsData = root.GetObjectOrAdd("OptionsData");
                _playerOptionsData.Save(optionsData);

				DatabaseObject mobileNotifications = root.GetObjectOrAdd("MobileNotificationsData");
				_playerMobileNotificationsData.Save(mobileNotifications);

				if(_playerLastLogin != null)
				{
					_playerLastLogin.Save();
				}

				_saveInProgress = true;
				_saveRequested = false;
				_toolSaveRequested = false;

				_dataState = DataState.Saving;
				_commitRequest = ServerAPI_Storage.CommitChanges(_deckCache);
			}
			else
			{
				_saveInProgress = true;
				_saveRequested = false;
				_toolSaveRequested = false;
				_dataState = DataState.Error;
				_lastError = "Invalid player CRC";
			}
		}
		else
		{
			_saveRequested = true;
		}
	}

	/// <summary>
	/// Replaces the owned-card list with one Card for each child object of the Cards section.
	/// </summary>
	void LoadCards( DatabaseObject cardsData )
	{
		if( cardsData == null )
		{
			return;
		}

		_ownedCards.Clear();
		foreach(KeyValuePair<string, object> pair in cardsData)
		{
			DatabaseObject data = pair.Value as DatabaseObject;
			Card card = new Card(data);
			_ownedCards.Add( card );
		}
	}

	/// <summary>
	/// Builds each deck against the owned-card list and makes the first one current.
	/// </summary>
	void LoadDecks( DatabaseObject decksData )
	{
		if( decksData == null )
		{
			return;
		}

		_decks.Clear();
		_currentDeck = null;
		foreach(KeyValuePair<string, object> pair in decksData)
		{
			DatabaseObject deckData = pair.Value as DatabaseObject;
			_decks.Add( new Deck(_ownedCards, deckData) );
		}

		_currentDeck = _decks[0];
	}

	public void RequestSaveFromTools()
	{
		_toolSaveRequested = true;
	}

	public void RequestSaveIfDefaultPlayer()
	{
		if( Singleton<PlayerManager>.Instance != null && Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == this)
		{
			RequestSave();
		}
	}

	public void RequestSave()
	{
		_saveRequested = true;
	}

	/// <summary>
	/// Joining a clan sets HasJoinedAlliance; setting null leaves that flag unchanged.
	/// </summary>
	public void SetClan( Clan newClan )
	{
		_clan = newClan;
		RefreshClanMemberInfo();

		if( _clan != null )
		{
			this.PlayerStats.HasJoinedAlliance = true;
		}
	}

	/// <summary>
	/// With no clan, there is no member entry either.
	/// </summary>
	public void RefreshClanMemberInfo()
	{
		if( _clan != null )
		{
			// Looks up this player's entry in the clan's member list by player Id.
			_clanMember = _clan.Members.GetMember( this.Id );
		}
		else
		{
			_clanMember = null;
		}
	}

	//used to create backup when trying something on production
	public static StorageCache Backup(Player playerToBackup, string author="", string description="", string comment="")
	{
		// Builds a new backup record holding the player id, Clone results of the deck and rating
		// objects, and a timestamp. It is created in "PlayerBackups" with a null key. The author,
		// description, comment and tools flag are added only when author is non-empty.
		DatabaseObject root = new DatabaseObject();

		DatabaseObject playerDeckObjectCopy = playerToBackup._deckCache.DatabaseObject.Clone();
		DatabaseObject playerRatingObjectCopy = playerToBackup.PlayerRating.RatingCache.DatabaseObject.Clone();

		root.Set("playerId", playerToBackup.Id);
		root.Set("playerDeck", playerDeckObjectCopy);
		root.Set("playerRating", playerRatingObjectCopy);
		// Timestamp is stored as server-time ticks.
		root.Set("timestamp", ServerAPI_Time.Now.Ticks);
		
		if(!string.IsNullOrEmpty(author))
		{
			root.Set("author", author);
			root.Set("description", description);
			root.Set("comment", comment);
			root.Set("toolsBackup", true);
		}

		return ServerAPI_Storage.CreateData("PlayerBackups", null, root);
	}
}
