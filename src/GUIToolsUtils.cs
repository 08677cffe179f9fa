/// <summary>
/// The tools' utilities screen. It binds nothing of its own.
/// </summary>
public class GUIToolsUtils : UIMappings
{
}
