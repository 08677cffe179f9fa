/*
 * Keeps a player's clan state: when donations were last requested and how many have arrived since,
 * how many donations the player has given in the current fixed-length period, the join time, the
 * last clan id and when chat was last viewed. Save and Load store these as ticks, ints and a
 * string under fixed keys, with zero or empty defaults. Each setter, and RecordDonations, asks the
 * owning Player to save. The given count resets lazily: Load, RecordDonations and the
 * DonationsGiven getter first compare the period index of now with that of the last give time.
 */
using System;
using PlayerIOClient;

/// <summary>
/// Data pertaining to the player's clan membership.
/// </summary>
public class PlayerClanData
{
    DateTime _lastDonationRequestTime;
    int _donationsReceivedSinceRequest;
    int _donationsGivenThisInterval;
    DateTime _donationGiveTime;
    DateTime _clanJoinedTime;
    string _lastClanId;
    DateTime _chatViewed;
    readonly Player _player;
    /// <summary>
    /// Exposed only through DonationContributions; neither Save nor Load reads or writes it.
    /// </summary>
    PlayerClanDonations _playerClanDonationsCache = new PlayerClanDonations();

    public PlayerClanData(Player player)
    {
        _player = player;
    }

    public void Save(DatabaseObject dbObject)
    {
        dbObject.Set("DonationTime", _lastDonationRequestTime.Ticks);
        dbObject.Set("DonationCount", _donationsReceivedSinceRequest);
        dbObject.Set("DonationsGiven", _donationsGivenThisInterval);
        dbObject.Set("DonationGiveTime", _donationGiveTime.Ticks);
        dbObject.Set("JoinTime", _clanJoinedTime.Ticks);
        dbObject.Set("LastClanId", _lastClanId);
        dbObject.Set("ChatViewed", _chatViewed.Ticks);
    }

    public void Load(DatabaseObject dbObject)
    {
        _lastDonationRequestTime = new DateTime(dbObject.GetLong("DonationTime", 0));
        _donationsReceivedSinceRequest = dbObject.GetInt("DonationCount", 0);
        _donationsGivenThisInterval = dbObject.GetInt("DonationsGiven", 0);
        _donationGiveTime = new DateTime(dbObject.GetLong("DonationGiveTime", 0));
        _clanJoinedTime = new DateTime(dbObject.GetLong("JoinTime", 0));
        _lastClanId = dbObject.GetString("LastClanId", String.Empty);
        _chatViewed = new DateTime(dbObject.GetLong("ChatViewed", 0));

        // Zero ticks means no JoinTime was stored (GetLong default 0), so the join time is taken
        // as now.
        if (_clanJoinedTime.Ticks == 0)
        {
            _clanJoinedTime = ServerAPI_Time.Now;
        }

        // Runs after _donationGiveTime is read, so a count stored in an earlier period is zeroed
        // before anything reads it.
        UpdateDonationPeriod();
    }

    public DateTime DonationRequestTime
    {
        get { return _lastDonationRequestTime; }
        set
        {
            _lastDonationRequestTime = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    public int CurrentDonationCount
    {
        get { return _donationsReceivedSinceRequest; }
        set
        {
            _donationsReceivedSinceRequest = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    public DateTime ChatViewed
    {
        get { return _chatViewed; }
        set
        {
            _chatViewed = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    public void RecordDonations(int count)
    {
        // Rolling the period first makes the increment count toward the current period. For
        // example, a count of 5 left over from yesterday becomes 0, then 1.
        UpdateDonationPeriod();
        _donationsGivenThisInterval++;
        _player.RequestSaveIfDefaultPlayer();
    }

    public int DonationsGiven
    {
        get
        {
            // This getter has side effects: it may zero the count and request a save.
            UpdateDonationPeriod();
            return _donationsGivenThisInterval;
        }
    }

    //------------------------------------------------------------//

    /// <summary>
    /// A structure containing the card donations received by this player since joining their clan.
    /// </summary>
    public PlayerClanDonations DonationContributions
    {
        get { return _playerClanDonationsCache; }
    }

    public DateTime ClanJoinedTime
    {
        get { return _clanJoinedTime; }
        set
        {
            _clanJoinedTime = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    public string LastClanId
    {
        get { return _lastClanId; }
        set
        {
            _lastClanId = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    //------------------------------------------------------------//

    /// <summary>
    /// Handles the periodic reset of how many donations this player has given.
    /// </summary>
    void UpdateDonationPeriod()
    {
        long currentInterval = GetInterval(ServerAPI_Time.Now);
        long previousInterval = GetInterval(_donationGiveTime);
        // Equal indices mean the same period, and the count is kept.
        if (currentInterval != previousInterval)
        {
            // Stamping now makes later calls in this period compare equal and leave the count
            // alone.
            _donationGiveTime = ServerAPI_Time.Now;
            _donationsGivenThisInterval = 0;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    long GetInterval(DateTime time)
    {
        // Returns the whole number of durations elapsed since the configured epoch. With a one-day
        // duration and a time 2.5 days after the epoch: remainder 0.5 day, (2.5 - 0.5) / 1 =
        // period 2.
        TimeSpan difference = time - GameData<GameData_Clan>.Instance.DonationGiveEpoch;
        long remainder = difference.Ticks % GameData<GameData_Clan>.Instance.DonationGiveDuration.Ticks;
        return (difference.Ticks - remainder) / GameData<GameData_Clan>.Instance.DonationGiveDuration.Ticks;
    }
}
