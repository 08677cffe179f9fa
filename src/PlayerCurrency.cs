/*
 * Holds the premium and supplies balances. Each setter validates the player's CRC before the write
 * and updates it afterwards, so any change outside these properties would break that check. The
 * ticker methods start an animation from the old value to the new one, then add through the
 * property. LoadCurrency uses the starting parameters when there is no record.
 */
using PlayerIOClient;

/// <summary>
/// Player currency, for premium and supplies.
/// </summary>
public class PlayerCurrency
{
    readonly Player _player;
    int _premium, _supplies;

    public PlayerCurrency(Player player)
    {
        _player = player;
    }

    public int Supplies
    {
        get { return _supplies; }
        set
        {
            _player.CRC.ValidateCRC();
            _supplies = value;
            _player.CRC.UpdateCRC();
        }
    }

    public int Premium
    {
        get { return _premium; }
        set
        {
            _player.CRC.ValidateCRC();
            _premium = value;
            _player.CRC.UpdateCRC();
        }
    }

    public void AddSuppliesWithTicker(int supplies)
    {
        // The ticker reads the balance before the add. For example, 100 supplies plus 50 animates
        // from 100 to 150.
        Singleton<ValueTickerManager>.Instance.CreateTicker(RewardAnimationManager.RewardType.Supplies, _supplies, _supplies + supplies);
        Supplies += supplies;
    }

    public void AddPremiumWithTicker(int premium)
    {
        Singleton<ValueTickerManager>.Instance.CreateTicker(RewardAnimationManager.RewardType.Gold, _premium, _premium + premium);
        Premium += premium;
    }

    public void SaveCurrency(DatabaseObject currencyData)
    {
        // Premium is stored under the key "Gold".
        currencyData.Set("Gold", _premium);
        currencyData.Set("Supplies", _supplies);
    }

    public void LoadCurrency(DatabaseObject currencyData)
    {
        // A null record gives starting amounts; a record present but missing a key gives 0.
        if (currencyData == null)
        {
            _premium = GameData<GameData_StartingParameters>.Instance.StartingPremium;
            _supplies = GameData<GameData_StartingParameters>.Instance.StartingSupplies;
        }
        else
        {
            _premium = currencyData.GetInt("Gold", 0);
            _supplies = currencyData.GetInt("Supplies", 0);
        }
    }
}
