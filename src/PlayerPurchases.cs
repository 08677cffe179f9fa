/*
 * Counts in-app purchases per product id. AddIAPPurchase increments a matching entry or appends
 * one with count 1, which keeps ids unique. HasPurchasedIAP is a linear search. Save writes each
 * id as a key under "IAPs" with its count, and Load rebuilds the list from those keys.
 */
using System.Collections.Generic;

/// <summary>
/// Data relating to player purchases
/// </summary>
public class PlayerPurchases
{
    public class PurchaseInfo
    {
        public string Id;
        public int Count;
    }

    readonly List<PurchaseInfo> _iapPurchaseInfo = new List<PurchaseInfo>();

    public void Save(PlayerIOClient.DatabaseObject playerPurchaseInfo)
    {
        // If there are entries, save them
        if (_iapPurchaseInfo.Count > 0)
        {
            PlayerIOClient.DatabaseObject iapList = playerPurchaseInfo.GetObjectOrAdd("IAPs");
            for (int index = 0; index < _iapPurchaseInfo.Count; index++)
            {
                iapList.Set(_iapPurchaseInfo[index].Id, _iapPurchaseInfo[index].Count);
            }
        }
    }

    public void Load(PlayerIOClient.DatabaseObject playerPurchaseInfo)
    {
        _iapPurchaseInfo.Clear();
        PlayerIOClient.DatabaseObject iapList = playerPurchaseInfo.GetObjectOrEmpty("IAPs");
        foreach (var item in iapList)
        {
            PurchaseInfo purchaseInfo = new PurchaseInfo();
            purchaseInfo.Id = item.Key;
            // Each stored value is unboxed as an int, matching the int that Save writes.
            purchaseInfo.Count = (int)item.Value;
            _iapPurchaseInfo.Add(purchaseInfo);
        }
    }

    //------------------------------------------------------------//

    public void AddIAPPurchase(string purchaseId)
    {
        for (int index = 0; index < _iapPurchaseInfo.Count; index++)
        {
            if (_iapPurchaseInfo[index].Id == purchaseId)
            {
                // Returns at the first match. For example, buying "x" twice leaves one entry with
                // count 2.
                _iapPurchaseInfo[index].Count++;
                return;
            }
        }
        PurchaseInfo purchaseInfo = new PurchaseInfo();
        purchaseInfo.Id = purchaseId;
        purchaseInfo.Count = 1;
        _iapPurchaseInfo.Add(purchaseInfo);
    }

    public bool HasPurchasedIAP(string purchaseId)
    {
        for (int index = 0; index < _iapPurchaseInfo.Count; index++)
        {
            if (_iapPurchaseInfo[index].Id == purchaseId)
            {
                return true;
            }
        }
        return false;
    }

    public int NumPurchaseEntries
    {
        get { return _iapPurchaseInfo.Count; }
    }

    public PurchaseInfo GetPurchaseEntry(int index)
    {
        return _iapPurchaseInfo[index];
    }
}
