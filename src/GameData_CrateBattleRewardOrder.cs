/*
 * Collects the Crate column of each CrateBattleRewardOrder entry into BattleRewardEntries in load
 * order, keeping duplicates; Clear empties the list.
 */
using System.Collections.Generic;

public class GameData_CrateBattleRewardOrder : GameData<GameData_CrateBattleRewardOrder>
{
	public List<string> BattleRewardEntries = new List<string>();
	
	public GameData_CrateBattleRewardOrder()
	{
	}

	public override string TableId()
	{
		return "CrateBattleRewardOrder";
	}
	
	public override void Clear()
	{
		BattleRewardEntries.Clear();
	}
	
	//Load and construct an entry into it's definition
	public override void LoadEntry()
	{
		string crateId = GetString("Crate");
		BattleRewardEntries.Add(crateId);
	}
}
