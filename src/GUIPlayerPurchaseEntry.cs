/*
 * Shows one purchase record as two labels, its Id as the name and its count comma-delimited, both
 * read from PurchaseInfoData, which must be assigned before any label is read.
 */
using System;

public class GUIPlayerPurchaseEntry : UIMappings
{
	public const string MappingCategory = "PlayerPurchaseEntry";
	public PlayerPurchases.PurchaseInfo PurchaseInfoData;
	
	#region public Methods
	public static void RegisterUIMappings()
	{
		GUIPlayerPurchaseEntry mapping = new GUIPlayerPurchaseEntry();
		mapping.RegisterMappings(MappingCategory);
	}
	
	public GUIPlayerPurchaseEntry()
	{
		AddLabels(typeof(Labels), GetLabel);
	}
	#endregion

	#region internal Methods
	private enum Labels : int
	{
		Name,
		Count
	}
	
	private string GetLabel(Int32 id)
	{
		string text = string.Empty;
		switch((Labels)id)
		{
		case Labels.Count:
			text = GUIString.CommaDelimit(PurchaseInfoData.Count);
			break;
		case Labels.Name:
			// The raw Id is shown, not a localised name.
			text = PurchaseInfoData.Id;
			break;
		}
		return text;
	}
	#endregion
}
