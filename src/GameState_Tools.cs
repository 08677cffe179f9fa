/// <summary>
/// The admin tools: the player search, the process queue, the backups and the record viewer run
/// while it is current, and their screens show.
/// </summary>
public class GameState_Tools : GameState
{
	public override void Activate()
	{
		Singleton<PlayerSearchTool>.Create();
		Singleton<ToolManager>.Create();
		Singleton<BackupTool>.Create();
		Singleton<DatabaseViewer>.Create();
		GUIHelper.SetUIVisible( "Tools", true );
	}

	public override void Deactivate()
	{
		GUIHelper.SetUIVisible( "Tools", false );
		Singleton<DatabaseViewer>.Destroy();
		Singleton<BackupTool>.Destroy();
		Singleton<ToolManager>.Destroy();
		Singleton<PlayerSearchTool>.Destroy();
	}

	public override void Update( float elapsedTime )
	{
		Singleton<PlayerSearchTool>.Instance.Update();
		Singleton<ToolManager>.Instance.Update();
		Singleton<BackupTool>.Instance.Update();
	}
}
