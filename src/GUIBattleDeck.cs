/// <summary>
/// The hand shown during a battle: a card mapping per slot of the local player's hand, and the
/// next card.
/// </summary>
public class GUIBattleDeck : UIMappings
{
	public static GUIBattleDeck Instance;

	private enum Lists
	{
		Cards
	}

	private enum Objects
	{
		NextCard
	}

	public GUIBattleDeck()
	{
		AddValues( typeof( Lists ), list => Hand == null ? 0 : Hand.Count );
		AddObjects( typeof( Lists ), ( list, index ) => Show( Hand == null ? null : Hand.GetCard( index ) ) );
		AddObjects( typeof( Objects ), ( entry, index ) => Show( Hand == null ? null : Hand.NextCard ) );
	}

	private static BattleCards Hand
	{
		get { return Singleton<BattleManager>.Instance.CurrentGame == null ? null : Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards; }
	}

	private static UIObjectInterface Show( Card card )
	{
		return card == null ? null : new GUICard { Card = card };
	}
}
