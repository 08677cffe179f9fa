/// <summary>
/// The ranked battle button of the front end. It binds nothing of its own.
/// </summary>
public class GUIRankedBattleButton : UIMappings
{
	public static GUIRankedBattleButton Instance;
}
