/// <summary>
/// Steam's anti-cheat check. Nothing switches to it.
/// </summary>
public class GameState_VACAuthenticate : GameState
{
}
