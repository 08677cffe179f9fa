/// <summary>
/// The tools' backups: the comment that the next backup is saved with.
/// </summary>
public class BackupTool : Singleton<BackupTool>
{
	public string Comment = string.Empty;
}
