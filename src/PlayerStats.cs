/*
 * Holds one player's statistics and reads and writes them as named fields on a PlayerIO database
 * object. Most setters push each change back through the owning Player's save request. Several
 * setters also trigger an achievement re-check when the owner is the default player. Card usage is
 * tallied per battle by RecordCardUsed and pushed into each owned card's statistics by
 * ApplyCardsUsed. SaveTime and NextSaveTime tell when the data was last written and when it is
 * next due.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;

public class PlayerStats
{
	public PlayerStats(Player player)
	{
		_player = player;
	}

	/// <summary>
	/// Dates are written as tick counts. Stamping the current server time as the save time moves
	/// NextSaveTime forward by MaxSaveInterval.
	/// </summary>
	public void Save(DatabaseObject dbObject)
	{
		dbObject.Set("WinCount", _winCount);
		dbObject.Set("BattleCount", _battleCount);
		dbObject.Set("ThreeStarCount", _threeStarCount);
		dbObject.Set("HighestRating", _highestRating);
		dbObject.Set("HasJoinedAlliance", _hasJoinedAlliance);
		dbObject.Set("HasSharedReplay", _hasSharedReplay);
		dbObject.Set("TotalDonations", _totalDonations);
		dbObject.Set("DailyWins", _dailyWins);
		dbObject.Set("TotalSecondsPlayed", _totalSecondsPlayed);
		dbObject.Set("TotalUniqueDaysPlayed", _totalUniqueDaysPlayed);
		dbObject.Set("PremiumPurchased", _premiumPurchased);
		dbObject.Set("FirstLogin", _firstLogin.Ticks);
		dbObject.Set("LastRankedMatch", _lastRankedMatch.Ticks);

		_saveTime = ServerAPI_Time.Now;
		dbObject.Set("SaveTime", _saveTime.Ticks);	
	}

	/// <summary>
	/// Missing keys fall back to zero or false, so an absent FirstLogin loads as tick 0, the
	/// earliest DateTime, while an absent LastRankedMatch loads as the current server time.
	/// </summary>
	public void Load(DatabaseObject dbObject)
	{
		_winCount = dbObject.GetInt("WinCount", 0);
		_battleCount = dbObject.GetInt("BattleCount", 0);
		_threeStarCount = dbObject.GetInt("ThreeStarCount", 0);
		_highestRating = dbObject.GetInt("HighestRating", 0);
		_hasJoinedAlliance = dbObject.GetBool("HasJoinedAlliance", false);
		_hasSharedReplay = dbObject.GetBool("HasSharedReplay", false);
		_totalDonations = dbObject.GetInt("TotalDonations", 0);
		_dailyWins = dbObject.GetInt("DailyWins", 0);
		_totalSecondsPlayed = dbObject.GetFloat("TotalSecondsPlayed", 0.0f);
		_totalUniqueDaysPlayed = dbObject.GetInt("TotalUniqueDaysPlayed", 0);
		_premiumPurchased = dbObject.GetInt("PremiumPurchased", 0);
		_firstLogin = new DateTime(dbObject.GetLong("FirstLogin", 0));
		_lastRankedMatch = new DateTime(dbObject.GetLong("LastRankedMatch", ServerAPI_Time.Now.Ticks));

		// Load server time, for the first time we save, just use the server time now.
		_saveTime = new DateTime(dbObject.GetLong("SaveTime", ServerAPI_Time.Now.Ticks));
	}
  
	public int HighestRating
	{
		get{ return _highestRating; }

		// Stores the value and asks the owner to save. An achievement update is requested only
		// when this player is the default player and an AchievementManager exists.
		set
		{
			_highestRating = value;
			_player.RequestSaveIfDefaultPlayer();

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}

	public int TotalDonations
	{
		get{ return _totalDonations; }

		set
		{
			_totalDonations = value;
			_player.RequestSaveIfDefaultPlayer();

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}

	public int BattleCount
	{
		get{ return _battleCount; }

		// Unlike the win and star counts, a change here requests a save but never an achievement
		// update.
		set
		{
			_battleCount = value;
			_player.RequestSaveIfDefaultPlayer();
		}
	}

	public int WinCount
	{
		get { return _winCount; }

		set 
		{ 
			_winCount = value;             
			_player.RequestSaveIfDefaultPlayer();

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}

	public int ThreeStarCount
	{
		get{ return _threeStarCount; }

		set 
		{ 
			_threeStarCount = value; 
			_player.RequestSaveIfDefaultPlayer(); 

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}


	/// <summary>
	/// A first use finds no entry and stores 1, so three uses of the same id leave 3.
	/// </summary>
	public void RecordCardUsed(string id)
	{
		int count = 0;
		if (!_cardsUsedInBattle.TryGetValue(id, out count))
		{
			count = 0;
		}
		_cardsUsedInBattle[id] = count + 1;
	}

	/// <summary>
	/// Empties the tally so counts from one match are not carried into a later ApplyCardsUsed.
	/// </summary>
	public void ResetCardsUsed()
	{
		_cardsUsedInBattle.Clear();
	}

	/// <summary>
	/// Walks the owned cards, not the recorded ids. Each owned card receives its count, or 0 when
	/// unused, and ids of cards the player does not own are never applied. The tally is left in
	/// place.
	/// </summary>
	public void ApplyCardsUsed()
	{
		Card card = null; 
		int count = 0;
		for (int i = 0; i < _player.NumOwnedCards; ++i)
		{
			card = _player.GetOwnedCard(i);
			if (!_cardsUsedInBattle.TryGetValue(card.Id, out count))
			{
				count = 0;
			}
			card.Statistics.ApplyMatchUsage(count);
		}
		_player.RequestSaveIfDefaultPlayer();
	}

	public bool HasJoinedAlliance
	{
		get{ return _hasJoinedAlliance; }

		set
		{
			_hasJoinedAlliance = value;
			_player.RequestSaveIfDefaultPlayer();

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}

	public bool HasSharedReplay
	{
		get{ return _hasSharedReplay; }

		set
		{
			_hasSharedReplay = value;
			_player.RequestSaveIfDefaultPlayer();

			// Check for unlocked achievements.
			if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player && Singleton<AchievementManager>.Instance != null)
			{
				Singleton<AchievementManager>.Instance.RequestUpdate();
			}
		}
	}

	public int DailyWins
	{
		get{ return _dailyWins; }
		set{ _dailyWins = value; _player.RequestSaveIfDefaultPlayer(); }
	}

	public float TotalSecondsPlayed
	{
		get { return _totalSecondsPlayed; }
		// Only stores the value; unlike the other setters it requests no save.
		set { _totalSecondsPlayed = value; }
	}

	public int TotalMinutes
	{
		// Whole minutes, truncated: 150.5 seconds gives 2.
		get { return (int) (_totalSecondsPlayed / 60.0f); }
	}

	public int TotalUniqueDaysPlayed
	{
		get{ return _totalUniqueDaysPlayed; }
		set{ _totalUniqueDaysPlayed = value; _player.RequestSaveIfDefaultPlayer(); }
   }

	public int PremiumPurchased
	{
		get{ return _premiumPurchased; }
		set{ _premiumPurchased = value;  _player.RequestSaveIfDefaultPlayer();}
	}

	public DateTime FirstLogin
   {
		get{ return _firstLogin; }

		set
		{
         _firstLogin = value;
         _player.RequestSaveIfDefaultPlayer();
   	}
   }

	public DateTime LastRankedMatch
	{
		get{ return _lastRankedMatch; }
		set{ _lastRankedMatch = value; _player.RequestSaveIfDefaultPlayer(); }
	}

	public DateTime NextSaveTime
	{
		// A save at 10:00 makes the next one due at 10:15 with the 15-minute interval.
		get{ return _saveTime + MaxSaveInterval; }
	}

	public TimeSpan MaxSaveInterval
	{
		get{ return TimeSpan.FromMinutes(c_maxMinutesSinceSave); }
	}

	public DateTime SaveTime
	{
		get { return _saveTime; }
	}

	private const int c_maxMinutesSinceSave = 15;

	private bool _hasSharedReplay;
	private bool _hasJoinedAlliance;
	private int _totalDonations;
	private int _battleCount;
	private int _winCount;
	private int _threeStarCount;
	private int _highestRating;
	private int _dailyWins;
	private float _totalSecondsPlayed;
	private int _totalUniqueDaysPlayed;
	private int _premiumPurchased;
	private DateTime _firstLogin;
	private DateTime _lastRankedMatch;
	private DateTime _saveTime;
	/// <summary>
	/// Per-battle use counts keyed by card id, filled by RecordCardUsed and read by ApplyCardsUsed.
	/// </summary>
	private Dictionary<string, int> _cardsUsedInBattle = new Dictionary<string, int>();

	/// <summary>
	/// Owner that receives save requests and supplies owned cards; it is compared with the default
	/// player before achievement updates.
	/// </summary>
	private readonly Player _player;
}
