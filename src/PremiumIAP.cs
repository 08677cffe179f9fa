using System;

/// <summary>
/// A store product that gives premium currency for real money.
/// </summary>
[Serializable]
public class PremiumIAP
{
    public string Id;
    public string DisplayModel;
    public string WorldModel;
    public string ReportingId;
    public string StoreIdentifier;

    // The amount of premium the player gets when making the purchase
    public int PremiumAmount;

    private int _crc;

    /// <summary>
    /// Grants the premium, counts it as bought, and saves.
    /// </summary>
    public void Purchased()
    {
        Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
        player.Currency.AddPremiumWithTicker(PremiumAmount);
        player.PlayerStats.PremiumPurchased += PremiumAmount;
        player.RequestSave();
    }

    /// <summary>
    /// Call once the amount is loaded. After that, ValidateCRC fails if PremiumAmount changes.
    /// </summary>
    public void InitialiseCRC()
    {
        _crc = CalculateCRC();
    }

    private int CalculateCRC()
    {
        uint crcValue = 0;
        StringUID.InitiliseCRCGeneration(ref crcValue);
        StringUID.CRCGenerationAddInt(PremiumAmount, ref crcValue);
        StringUID.FinaliseCRCGeneration(ref crcValue);
        return (int) crcValue;
    }

    public bool ValidateCRC()
    {
        return _crc == CalculateCRC();
    }
}
