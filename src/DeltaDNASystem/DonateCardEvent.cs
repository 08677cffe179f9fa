using DeltaDNA;

namespace DeltaDNASystem
{
	/// <summary>
	/// Reports a card that the player gave to a clan member.
	/// </summary>
	public static class DonateCardEvent
	{
		public static void Send( Card card )
		{
			GameEvent eventBuilder = GenericEvent.Generate( "donateCard" );
			eventBuilder.AddParam( "cardName", card.Id );
			eventBuilder.AddParam( "cardRarity", card.CardDefinition.RarityDefinition.Rarity.ToString() );
			EventCache.TriggerOrCacheEvent( eventBuilder );
		}
	}
}
