/// <summary>
/// Watching a replay. Nothing switches to it.
/// </summary>
public class GameState_WatchReplay : GameState
{
}
