/// <summary>
/// The matchmaking test bench. Nothing switches to it.
/// </summary>
public class GameState_MatchMakingTesting : GameState
{
}
