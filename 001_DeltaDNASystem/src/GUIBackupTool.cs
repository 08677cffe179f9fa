/// <summary>
/// The tools' backup screen: the comment that a backup is saved with, and the function that queues
/// a backup of the player that the processes work on.
/// </summary>
public class GUIBackupTool : UIMappings
{
	public static GUIBackupTool Instance = new GUIBackupTool();

	private enum Labels
	{
		Comment
	}

	private enum Function
	{
		Backup
	}

	public GUIBackupTool()
	{
		AddLabels( typeof( Labels ), label => Singleton<BackupTool>.Instance.Comment, ( label, text ) => Singleton<BackupTool>.Instance.Comment = text );
		AddFunctions( typeof( Function ), function => Singleton<ToolManager>.Instance.ProcessList.Add( new ToolProcess_Backup( GUIToolManager.Instance.PlayerId ) ) );
	}
}
