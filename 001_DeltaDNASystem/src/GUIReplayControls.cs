/// <summary>
/// The controls of a replay. It binds nothing of its own.
/// </summary>
public class GUIReplayControls : UIMappings
{
}
