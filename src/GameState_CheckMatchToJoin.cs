/// <summary>
/// A match that the player was invited to. Nothing switches to it.
/// </summary>
public class GameState_CheckMatchToJoin : GameState
{
}
