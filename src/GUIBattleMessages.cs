/// <summary>
/// The messages of a battle on screen. It binds nothing of its own.
/// </summary>
public class GUIBattleMessages : UIMappings
{
}
