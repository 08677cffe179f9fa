/*
 * Reads each row as a slot group: a period type and its slot types, each resolved to the frequency
 * definition with that id. The frequencies table must be registered before this one, because the
 * lookup runs while this table loads.
 */
using System.Collections.Generic;

/// <summary>
/// The shop's slot groups: for each kind of period, the slot types that make its offers, in
/// order.
/// </summary>
public class GameData_PurchasableCardSlots : GameData<GameData_PurchasableCardSlots>
{
	private List<PurchasableCardSlotGroupDefinition> _groups = new List<PurchasableCardSlotGroupDefinition>();

	public override string TableId()
	{
		return "PurchasableCardSlots";
	}

	public override void Clear()
	{
		_groups.Clear();
	}

	public override void LoadEntry()
	{
		PurchasableCardSlotGroupDefinition group = new PurchasableCardSlotGroupDefinition();
		group.PeriodType = GetString("PeriodType");
		// The split drops brackets, quotes, commas and spaces, so ["A", "B"] gives A, then B.
		string[] slots = GetString("SlotTypes").Split(new char[] { '[', ']', '"', ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		group.SlotTypes = new PurchasableCardFrequencyDefinition[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			// An id that the frequencies table lacks leaves null in that slot.
			group.SlotTypes[i] = GameData<GameData_PurchasableCardFrequencies>.Instance.GetFrequency(slots[i]);
		}
		_groups.Add(group);
	}

	public PurchasableCardSlotGroupDefinition GetSlotGroup(string periodType)
	{
		return _groups.Find(group => group.PeriodType == periodType);
	}
}
