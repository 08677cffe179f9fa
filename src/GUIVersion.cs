/// <summary>
/// The game's version on screen. It binds nothing of its own.
/// </summary>
public class GUIVersion : UIMappings
{
}
