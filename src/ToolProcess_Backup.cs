/*
 * Stores a backup of one player once its cached data is ready, labelled with the device name, the
 * BackupTool comment and the descriptions of the other queued tool processes. Update watches the
 * player first, then the storage object returned by Player.Backup, until it reports Loaded or
 * Error.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_Backup : ToolProcess_Base
{
    private string _playerId;
    private Player _playerToBackup;
    private StorageCache _backupObject;

    public ToolProcess_Backup(string playerId)
    {
        _playerId = playerId;
    }

    public override string GetUIDescription()
    {
        return "Backup Player";
    }

    public override void Execute()
    {
        // No Load is requested here, unlike in player modifications; the process waits for the
        // cached player to become Ready.
        _playerToBackup = PlayerCache.GetOrAddPlayer(_playerId);
    }

    public override void Update()
    {
        // A player error ends the process even after the backup has started.
        if(_playerToBackup.State == Player.DataState.Error)
        {
            _state = ToolProcessState.Error;
        }
        else if(_backupObject != null)
        {
            if(_backupObject.State == ServerAPI_Storage.State.Error)
            {
                _state = ToolProcessState.Error;
            }
            else if(_backupObject.State == ServerAPI_Storage.State.Loaded)
            {
                _state = ToolProcessState.Completed;
            }
        }
        else if(_playerToBackup.Ready)
        {
            string author = SystemInfo.deviceName;
            string description = GetDescription();
            string comment = GetComment();
            _backupObject = Player.Backup(_playerToBackup, author, description, comment);
        }
    }

    string GetComment()
    {
        return Singleton<BackupTool>.Instance.Comment;
    }

    string GetDescription()
    {
        // For example, a queue holding this backup, "Set Player Level" and "Skip Tutorial" gives
        // "Set Player Level, Skip Tutorial".
        string combinedProcesses = string.Empty;
        int numToolProcesses = Singleton<ToolManager>.Instance.ProcessList.ProcessCount;
        for ( int i = 0; i < numToolProcesses; ++i )
        {
            ToolProcess_Base process = Singleton<ToolManager>.Instance.ProcessList.GetProcess( i );
            if ( !(process is ToolProcess_Backup) )    // do not add backup descriptions to itself
            {
                if ( combinedProcesses.Length > 0 )
                {
                    combinedProcesses += ", ";
                }
                combinedProcesses += process.GetUIDescription();
            }
        }
        return combinedProcesses;
    }
}
