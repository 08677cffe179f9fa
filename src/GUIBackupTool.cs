using System;
using System.Linq;
using PlayerIOClient;

/// <summary>
/// The tools' backup screen: the comment that a backup is saved with; the functions that queue a
/// backup of the player that the processes work on, load their backups, and queue the restore of
/// the backup selected; and the backups, a line each.
/// </summary>
public class GUIBackupTool : UIMappings
{
	public static GUIBackupTool Instance = new GUIBackupTool();

	private int _selected;

	private enum Labels
	{
		Comment,
		Backups
	}

	private enum Values
	{
		SelectedBackup
	}

	private enum Function
	{
		Backup,
		LoadBackups,
		Restore
	}

	public GUIBackupTool()
	{
		AddLabels( typeof( Labels ), GetLabel, ( label, text ) => Singleton<BackupTool>.Instance.Comment = text );
		AddValues( typeof( Values ), value => _selected, ( value, set ) => _selected = (int)set );
		AddFunctions( typeof( Function ), ExecuteGUIBackupTool );
	}

	private string GetLabel( int label )
	{
		BackupTool tool = Singleton<BackupTool>.Instance;
		if( (Labels)label == Labels.Comment )
		{
			return tool.Comment;
		}
		return string.Join( "\n", tool.Backups.Select( backup =>
		{
			DatabaseObject record = backup.StorageCacheResult.DatabaseObject;
			return new DateTime( record.GetLong( "timestamp", 0 ) ).ToString( "yyyy-MM-dd HH:mm:ss" ) + " " + record.GetString( "description", string.Empty ) + " (" + record.GetString( "comment", string.Empty ) + ")";
		} ) );
	}

	private void ExecuteGUIBackupTool( int function )
	{
		BackupTool tool = Singleton<BackupTool>.Instance;
		switch( (Function)function )
		{
			case Function.Backup:
				Singleton<ToolManager>.Instance.ProcessList.Add( new ToolProcess_Backup( GUIToolManager.Instance.PlayerId ) );
				break;
			case Function.LoadBackups:
				tool.LoadBackups( GUIToolManager.Instance.PlayerId );
				break;
			case Function.Restore:
				if( _selected >= 0 && _selected < tool.Backups.Count )
				{
					Singleton<ToolManager>.Instance.ProcessList.Add( new ToolProcess_RestoreBackup( tool.Backups[_selected] ) );
				}
				break;
		}
	}
}
