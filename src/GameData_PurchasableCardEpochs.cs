using System;
using System.Globalization;

/// <summary>
/// Single-row table: when the card shop's first offers began and how many hours each set of
/// offers lasts. The epoch is the number of sets since then.
/// </summary>
public class GameData_PurchasableCardEpochs : GameData<GameData_PurchasableCardEpochs>
{
	public DateTime Start;
	public TimeSpan Length;

	public override string TableId()
	{
		return "PurchasableCardEpochs";
	}

	public override void LoadEntry()
	{
		Start = DateTime.Parse(GetString("Start"), CultureInfo.InvariantCulture);
		Length = TimeSpan.FromHours(GetFloat("Hours"));
	}

	public int GetCurrentEpoch()
	{
		return (int)((ServerAPI_Time.Now - Start).Ticks / Length.Ticks);
	}
}
