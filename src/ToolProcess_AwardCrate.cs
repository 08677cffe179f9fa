/*
 * Puts a new pending crate in one of a player's crate slots, either already opening from now or
 * not yet opening, and then resyncs the crate UI. Saving is done by
 * ToolProcess_PlayerModification.
 */
using UnityEngine;

public class ToolProcess_AwardCrate : ToolProcess_PlayerModification
{
	private string _crateId;
	private int _arena;
    private int _slot;
    private bool _instantUnlock;

    public ToolProcess_AwardCrate( string playerId, string crateId, int arenaLevel, int slot, bool instantUnlock )
	: base( playerId )
	{
		_crateId = crateId;
		_arena = arenaLevel;
        _slot = slot;
        _instantUnlock = instantUnlock;
	}
		
	public override string GetUIDescription()
	{
		return "Award Crate";
	}
	
	protected override void ModifyPlayer( Player player )
	{
        // An out-of-range slot or an unknown crate id changes nothing, although the base class
        // still saves the player.
        if (_slot >= 0 && _slot < player.CrateData.CrateSlots.Length)
        {
            CrateDefinition crateDef = GameData<GameData_Crates>.Instance.GetCrate(_crateId);
            if (crateDef != null)
            {
                player.CrateData.CrateSlots[_slot] = new PendingCrate(crateDef, _arena);
                if (_instantUnlock)
                {
                    player.CrateData.CrateSlots[_slot].OpenTime = TimeManager.Now;
                    player.CrateData.CrateSlots[_slot].Opening = true;
                }
                else
                {
                    player.CrateData.CrateSlots[_slot].Opening = false;
                }

                GUICrateManager.Instance.SyncCrates();
            }
        }
	}
}
