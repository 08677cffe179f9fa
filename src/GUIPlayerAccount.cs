/// <summary>
/// The player's account screen. It binds nothing of its own.
/// </summary>
public class GUIPlayerAccount : UIMappings
{
}
