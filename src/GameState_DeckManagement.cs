/// <summary>
/// The deck screen as a state of its own. Nothing switches to it: the deck is managed from the
/// front end.
/// </summary>
public class GameState_DeckManagement : GameState
{
}
