/// <summary>
/// The battle's debug panel. It binds nothing of its own.
/// </summary>
public class GUIBattleDebug : UIMappings
{
}
