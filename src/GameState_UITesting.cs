/// <summary>
/// The UI test bench. Nothing switches to it.
/// </summary>
public class GameState_UITesting : GameState
{
}
