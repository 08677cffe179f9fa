/// <summary>
/// A test state. Nothing switches to it.
/// </summary>
public class GameState_Test : GameState
{
}
