/// <summary>
/// The taunts of a battle. It binds nothing of its own.
/// </summary>
public class GUIBattleTauntManager : UIMappings
{
	public static GUIBattleTauntManager Instance;
}
