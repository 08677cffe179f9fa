/*
 * Follows the same sequence as the description tool, but for "Name": a direct record write and
 * commit, then the SetName clan action and an information refresh.
 */
using UnityEngine;

public class ToolProcess_SetClanName : ToolProcess_ClanModification
{
    private string _name;

    public ToolProcess_SetClanName( string clanId, string name ) : base( clanId )
    {
        _name = name;
    }

    public override string GetUIDescription()
    {
        return "Set Alliance Name";
    }

    protected override void ModifyClan()
    {
        _clan.Information.Cache.DatabaseObject.Set( "Name", _name );
        ServerAPI_Storage.CommitChanges( _clan.Information.Cache );

        ClanActionRequest_SetName request = _clanManagement.SetName(_name);
        request.Execute();
        _clan.Information.Refresh();
    }
}
