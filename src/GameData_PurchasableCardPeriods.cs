using System.Collections.Generic;

/// <summary>
/// The kinds of period that the shop's epochs go through, in turn: epoch n is of the kind in row
/// n modulo the number of rows.
/// </summary>
public class GameData_PurchasableCardPeriods : GameData<GameData_PurchasableCardPeriods>
{
	private List<string> _periods = new List<string>();

	public override string TableId()
	{
		return "PurchasableCardPeriods";
	}

	public override void Clear()
	{
		_periods.Clear();
	}

	public override void LoadEntry()
	{
		_periods.Add(GetString("PeriodType"));
	}

	public PurchasableCardSlotGroupDefinition CurrentSlotGroup
	{
		get
		{
			long epoch = GameData<GameData_PurchasableCardEpochs>.Instance.GetCurrentEpoch();
			return GameData<GameData_PurchasableCardSlots>.Instance.GetSlotGroup(_periods[(int)(epoch % _periods.Count)]);
		}
	}
}
