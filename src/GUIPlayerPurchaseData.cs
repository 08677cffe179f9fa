/*
 * Turns a player's purchase records into a list of GUIPlayerPurchaseEntry child mappings. The
 * entry count is exposed as a value, and entries are fetched by index. SetPlayer rebuilds the list
 * from the player's purchases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
	PlayerPurchaseData UI Mapping
*/
public class GUIPlayerPurchaseData : UIMappings
{
	public const string MappingCategory = "PlayerPurchaseData";
	
	private Player _player = null;
	private List<GUIPlayerPurchaseEntry> _playerPurchaseEntries = new List<GUIPlayerPurchaseEntry>();

	#region public Methods
	public static void RegisterUIMappings()
	{
		GUIPlayerPurchaseData mapping = new GUIPlayerPurchaseData();
		mapping.RegisterMappings(MappingCategory);
	}
	
	public GUIPlayerPurchaseData()
	{
		AddObjects(typeof(Objects), GetPurchaseObject);
		AddValues(typeof(Objects), GetPurchaseCount);
	}
	#endregion

	#region internal Methods
	private enum Objects : int
	{
		PurchaseEntry = 0
	}
	
	private Single GetPurchaseCount(Int32 id)
	{
		float retValue = 0f;
		switch((Objects)(id))
		{
		case Objects.PurchaseEntry:
			retValue = _playerPurchaseEntries.Count;
			break;
		}
		return retValue;
	}
	
	private UIObjectInterface GetPurchaseObject(Int32 id, Int32 index)
	{
		UIObjectInterface listObject = null;
		switch((Objects)(id))
		{
		case Objects.PurchaseEntry:
			// An out-of-range index returns null instead of throwing.
			if(index >= 0 && index < _playerPurchaseEntries.Count)
			{
				listObject = _playerPurchaseEntries[index];
			}
			break;
		}
		return listObject;
	}
	#endregion

	public void SetPlayer(Player player)
	{
		_player = player;
		
		// A null player leaves the previous entries in place.
		if(_player != null)
		{
			_playerPurchaseEntries.Clear();
			// iMax is read once, and entries are copied in order from 0 to NumPurchaseEntries - 1.
			for (int i = 0, iMax = player.Purchases.NumPurchaseEntries; i < iMax; ++i)
			{
				GUIPlayerPurchaseEntry guiPurchaseEntry = new GUIPlayerPurchaseEntry();
				guiPurchaseEntry.PurchaseInfoData = player.Purchases.GetPurchaseEntry(i);
				_playerPurchaseEntries.Add(guiPurchaseEntry);
			}
		}
	}
}
