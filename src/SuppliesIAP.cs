#region

using System;

#endregion

[Serializable]
public class SuppliesIAP
{
    public string Id;
    public string DisplayModel;
    public string WorldModel;

    // The amount of supplies the player gets when making the purchase
    public int SuppliesAmount;

    // The cost of the IAP
    public int PremiumCost;

    public string ReportingId; // For analytics, so we can change the game id, without effecting reporting

    // For validation
    private int _crc;


    public void Purchased()
    {
        Singleton<PlayerManager>.Instance.DefaultPlayer.Currency.Supplies += SuppliesAmount;
        Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
    }

    /// <summary>
    /// Call once the costs are loaded. After that, ValidateCRC fails if PremiumCost or
    /// SuppliesAmount change.
    /// </summary>
    public void InitialiseCRC()
    {
        _crc = CalculateCRC();
    }

    /// <summary>
    /// Only PremiumCost and SuppliesAmount are covered. Id, models and ReportingId can change
    /// without affecting validation.
    /// </summary>
    private int CalculateCRC()
    {
        uint crcValue = 0;

        StringUID.InitiliseCRCGeneration(ref crcValue);
        StringUID.CRCGenerationAddInt(PremiumCost, ref crcValue);
        StringUID.CRCGenerationAddInt(SuppliesAmount, ref crcValue);
        StringUID.FinaliseCRCGeneration(ref crcValue);

        // The cast may produce a negative number. Both sides use the same cast, so comparison
        // still holds.
        return (int) crcValue;
    }

    public bool ValidateCRC()
    {
        return _crc == CalculateCRC();
    }
}
