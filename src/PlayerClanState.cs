/// <summary>
/// The state of the player's clan between screens. The clan itself keeps it here.
/// </summary>
public class PlayerClanState : Singleton<PlayerClanState>
{
}
