/// <summary>
/// The debug settings. It binds nothing of its own.
/// </summary>
public class GUIDebugSettings : UIMappings
{
}
