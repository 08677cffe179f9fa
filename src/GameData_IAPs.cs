/*
 * Loads in-app purchase products of four kinds, chosen by each entry's IAPType, into separate
 * lists, registers the store-backed ones with the store, and reacts to store purchase callbacks.
 * Premium products go through two steps: the first successful callback for a product and
 * transaction pair queues it in _transactionsInProcessing, shows the success UI and calls
 * Purchased, and a later callback for the same pair, once the default player's data is loaded,
 * removes it from the queue and sends the purchase transaction event. Crate and promo-unlock
 * products just call Purchased, and supply products are never matched by store id.
 */
using System.Collections.Generic;
using DeltaDNASystem;
using UnityEngine;

public class GameData_IAPs : GameData<GameData_IAPs>
{
	/// <summary>
	/// Pairs a store product id with a transaction id; both must match for a queued premium
	/// purchase to be recognised or removed.
	/// </summary>
	public class Purchase
	{
		public readonly string TransactionId;
		public readonly string PurchaseID;

		public Purchase(string purchaseId, string transactionId)
		{
			PurchaseID = purchaseId;
			TransactionId = transactionId;
		}
	}

	// Purchased IAPs we are waiting to mark as completed, but have shown success UI to the user. We need to wait for player to load to mark the purchase complete though!
	// note that multiple IAPs of the same type can be queued.
	private List<Purchase> _transactionsInProcessing = new List<Purchase>();
	private List<PremiumIAP> _premiumIAPS = new List<PremiumIAP>();
	private List<SuppliesIAP> _suppliesIAPS = new List<SuppliesIAP>();
	private List<CrateIAP> _crateIAPS = new List<CrateIAP>();
	private List<PromoCrateUnlockIAP> _promoCrateUnlockIAPs = new List<PromoCrateUnlockIAP>();

	public GameData_IAPs()
	{
	}

	public override string TableId()
	{
		return "IAPs";
	}
	
	public override void Clear()
	{
		_premiumIAPS.Clear();
		_suppliesIAPS.Clear();
		_crateIAPS.Clear();
		_promoCrateUnlockIAPs.Clear();
		// The pending queue is cleared too, so any premium purchase not yet completed is dropped
		// when this table is cleared.
		_transactionsInProcessing.Clear();
	}
	
	public override void LoadEntry()
	{
		// Entries whose IAPType matches none of the four names add nothing.
		if (GetString("IAPType") == "Supplies")
		{
			LoadSupplyEntry();
		}
		else if (GetString("IAPType") == "Premium")
		{
			LoadPremiumEntry();
		}
		else if (GetString("IAPType") == "Crate")
		{
			LoadCrateEntry();
		}
		else if (GetString("IAPType") == "PromoCrateUnlock")
		{
			LoadPromoCrateUnlockEntry();
		}
	}

	private void LoadSupplyEntry()
	{
		SuppliesIAP definition = new SuppliesIAP();

		definition.Id = GetString("Ident");
		definition.DisplayModel = "3D/Models/" + GetString("StoreDisplayArt");
		definition.WorldModel = "3D/Models/" + GetString("WorldModel");
		definition.ReportingId = GetString("ReportingIdentifier");
		definition.SuppliesAmount = GetInt("SuppliesAmount");
		// Supply products take their PremiumCost from the PurchaseCost column and get no
		// StoreIdentifier, so LoadIAPsInStore never requests them from the store.
		definition.PremiumCost = GetInt("PurchaseCost");

		definition.InitialiseCRC();

		_suppliesIAPS.Add(definition);
	}

	private void LoadPremiumEntry()
	{
		PremiumIAP definition = new PremiumIAP();
		definition.Id = GetString("Ident");
		definition.DisplayModel = "3D/Models/" + GetString("StoreDisplayArt");
		definition.WorldModel = "3D/Models/" + GetString ("WorldModel");
		definition.ReportingId = GetString("ReportingIdentifier");
		definition.PremiumAmount = GetInt("PremiumAmount");
		// The column holding the store product id is named by
		// Store.Instance.GetStoreProductIdField, so which column is read depends on the store in
		// use.
		definition.StoreIdentifier = GetString(Store.Instance.GetStoreProductIdField());

		// The CRC is initialised after all fields are set; OnProductPurchased checks premium
		// products with ValidateCRC before granting anything.
		definition.InitialiseCRC();

		_premiumIAPS.Add(definition);
	}

	private void LoadCrateEntry()
	{
		CrateIAP definition = new CrateIAP();

		definition.Id = GetString("Ident");
		definition.ReportingId = GetString("ReportingIdentifier");
		definition.StoreIdentifier = GetString(Store.Instance.GetStoreProductIdField());
		definition.RewardedCrate = GetString("RewardedCrate");
		definition.RewardedCrateArena = GetInt("RewardedCrateArenaLevel");

		_crateIAPS.Add(definition);
	}

	private void LoadPromoCrateUnlockEntry()
	{
		PromoCrateUnlockIAP definition = new PromoCrateUnlockIAP();

		definition.Id = GetString("Ident");
		definition.ReportingId = GetString("ReportingIdentifier");
		definition.StoreIdentifier = GetString(Store.Instance.GetStoreProductIdField());

		_promoCrateUnlockIAPs.Add(definition);
	}

	public static void LoadIAPsInStore()
	{
		// We only need to request the IAPs we know are in the store
		List<string> productIdsToLoad = new List<string>();
		// Must run after the table has loaded; products with a null or empty store id are skipped
		// and duplicate ids are passed on as they are.
		for (int i = 0; i < GameData<GameData_IAPs>.Instance._premiumIAPS.Count; ++i)
		{
			if (!string.IsNullOrEmpty(GameData<GameData_IAPs>.Instance._premiumIAPS[i].StoreIdentifier)) 
				productIdsToLoad.Add(GameData<GameData_IAPs>.Instance._premiumIAPS[i].StoreIdentifier);
		}
		for (int i = 0; i < GameData<GameData_IAPs>.Instance._crateIAPS.Count; ++i)
		{
			if (!string.IsNullOrEmpty(GameData<GameData_IAPs>.Instance._crateIAPS[i].StoreIdentifier)) 
				productIdsToLoad.Add(GameData<GameData_IAPs>.Instance._crateIAPS[i].StoreIdentifier);
		}
		for (int i = 0; i < GameData<GameData_IAPs>.Instance._promoCrateUnlockIAPs.Count; ++i)
		{
			if (!string.IsNullOrEmpty(GameData<GameData_IAPs>.Instance._promoCrateUnlockIAPs[i].StoreIdentifier)) 
				productIdsToLoad.Add(GameData<GameData_IAPs>.Instance._promoCrateUnlockIAPs[i].StoreIdentifier);
		}

		Store.Instance.LoadProducts(productIdsToLoad.ToArray());
		GUIIAPManager.Instance.SyncIAPs();
	}

	public static bool OnProductPurchased(string storeProductId, string transactionId, bool successful)
	{
		// Returns true only when a queued premium purchase is completed; every other path,
		// including the first successful callback that queues it, returns false.
		bool purchaseCompleted = false;

		if (successful)
		{
			PremiumIAP premiumIAP = GameData<GameData_IAPs>.Instance.GetPremiumProduct(storeProductId);
			if (premiumIAP != null)
			{
				if (premiumIAP.ValidateCRC())
				{
					// Example: a first callback for product P and transaction T with the player
					// Ready queues (P, T) and returns false; a later callback for (P, T) with the
					// player Loaded removes it, sends the event and returns true.
					if (GameData<GameData_IAPs>.Instance.IsTransactionBeingProcessed(storeProductId, transactionId))
					{
						// If the player is not yet loaded the pair stays queued and nothing
						// happens until a later callback.
						if (Singleton<PlayerManager>.Instance.DefaultPlayer.State == Player.DataState.Loaded)
						{
							GameData<GameData_IAPs>.Instance.RemoveFromPurchasingList(storeProductId, transactionId);
							TransactionEvent.PurchaseIAP(premiumIAP);
							purchaseCompleted = true;
						}
					}
					else
					{
						if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer.Ready)
						{
							GameData<GameData_IAPs>.Instance._transactionsInProcessing.Add(new Purchase(storeProductId, transactionId));
							GUIStorePurchase.PurchaseComplete(GUIIAPManager.Instance.GetIAP(premiumIAP));
							premiumIAP.Purchased();
						}
					}
				}
				else
				{
					// A CRC mismatch stops the purchase and reports it as a player-data save
					// issue.
					Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue(NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToSave, "Invalid IAP memory CRC");
				}
			}
			else
			{
				// Not a premium product: try crate, then promo unlock; an id matching none of them
				// is ignored.
				CrateIAP crateIAP = GameData<GameData_IAPs>.Instance.GetCrateProduct(storeProductId);
				if (crateIAP != null)
				{
					crateIAP.Purchased();
				}
				else
				{
					PromoCrateUnlockIAP promoCrateIAP = GameData<GameData_IAPs>.Instance.GetPromoCrateUnlockProduct(storeProductId);
					if (promoCrateIAP != null)
					{
						promoCrateIAP.Purchased();
					}
				}
			}
		}
		else
		{
			// Any failed callback shows the purchase error UI whatever the product type.
			GUIStorePurchase.PurchaseError();
		}

		return purchaseCompleted;
	}

	public int GetNumPremimumIAPs()
	{
		return _premiumIAPS.Count;
	}	

	public PremiumIAP GetPremiumIAP(int index)
	{
		return _premiumIAPS[index];
	}

	public PromoCrateUnlockIAP GetPromoCrateUnlockIAP(int index)
	{
		return _promoCrateUnlockIAPs[index];
	}

	public int GetNumSupplyIAPs()
	{
		return _suppliesIAPS.Count;
	}
	
	public SuppliesIAP GetSupplyIAP(int index)
	{
		return _suppliesIAPS[index];
	}

	private PremiumIAP GetPremiumProduct(string storeProductId) 
	{
		for (int i=0; i<_premiumIAPS.Count; i++)
		{
			// Lookups compare store ids exactly and return the first match or null.
			if (_premiumIAPS[i].StoreIdentifier == storeProductId)
				return _premiumIAPS[i];
		}
		
		return null;
	}

	private CrateIAP GetCrateProduct(string storeProductId) 
	{
		for (int i=0; i<_crateIAPS.Count; i++)
		{
			if (_crateIAPS[i].StoreIdentifier == storeProductId)
				return _crateIAPS[i];
		}
		
		return null;
	}

	private PromoCrateUnlockIAP GetPromoCrateUnlockProduct(string storeProductId)
	{
		for (int i = 0; i < _promoCrateUnlockIAPs.Count; i++)
		{
			if (_promoCrateUnlockIAPs[i].StoreIdentifier == storeProductId)
				return _promoCrateUnlockIAPs[i];
		}

		return null;
	}

	private bool IsTransactionBeingProcessed(string purchaseId, string transactionId)
	{
		bool transactionBeingProcessed = false;
		for (int i = 0; i < _transactionsInProcessing.Count; ++i)
		{
			if (_transactionsInProcessing[i].PurchaseID == purchaseId && _transactionsInProcessing[i].TransactionId == transactionId)
			{
				transactionBeingProcessed = true;
				break;
			}
		}
		return transactionBeingProcessed;
	}

	private void RemoveFromPurchasingList(string purchaseId, string transactionId)
	{
		// Remove _ALL_ entries in the list that match the product Id and Receipt (in case it makes it on the queue twice for some reason)
		for (int i = _transactionsInProcessing.Count - 1; i >= 0; --i)
		{
			// Iterates backwards so RemoveAt does not shift unvisited items and skip a duplicate.
			if (_transactionsInProcessing[i].PurchaseID == purchaseId && _transactionsInProcessing[i].TransactionId == transactionId)
			{
				_transactionsInProcessing.RemoveAt(i);
			}
		}
	}
}
