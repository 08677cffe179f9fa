/// <summary>
/// The deck shown during a battle. It binds nothing of its own.
/// </summary>
public class GUIBattleDeck : UIMappings
{
	public static GUIBattleDeck Instance;
}
