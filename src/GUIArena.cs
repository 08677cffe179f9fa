/// <summary>
/// An arena as the screens show it: its name from the ArenaNames string table.
/// </summary>
public class GUIArena : UIMappings
{
	private static readonly int _sArenaNames = StringUID.GenerateUID( "ArenaNames" );

	public ArenaDefinition Arena;

	public string ArenaName
	{
		get { return Singleton<LocalisationManager>.Instance.GetTable( _sArenaNames ).GetString( StringUID.GenerateUID( Arena.Id ) ); }
	}
}
