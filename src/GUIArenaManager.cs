/// <summary>
/// The arenas screen.
/// </summary>
public class GUIArenaManager : UIMappings
{
	public static GUIArenaManager Instance = new GUIArenaManager();

	/// <summary>
	/// Null for a level outside the arena table.
	/// </summary>
	public GUIArena GetArena( int level )
	{
		ArenaDefinition arena = GameData<GameData_Arena>.Instance.GetArenaByLevel( level );
		return arena == null ? null : new GUIArena { Arena = arena };
	}
}
