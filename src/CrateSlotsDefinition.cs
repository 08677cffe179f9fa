/// <summary>
/// The slots of a crate: one CrateSlotProbability per slot.
/// </summary>
public class CrateSlotsDefinition
{
	public string Id;
	public CrateSlotProbability[] CrateRewardDefinitions;

	public bool AlwaysContainsCommon( int arenaLevel ) { return AlwaysContains( RarityDefinition.RarityType.Common, arenaLevel ); }
	public bool AlwaysContainsRare( int arenaLevel ) { return AlwaysContains( RarityDefinition.RarityType.Rare, arenaLevel ); }
	public bool AlwaysContainsEpic( int arenaLevel ) { return AlwaysContains( RarityDefinition.RarityType.Epic, arenaLevel ); }
	public bool AlwaysContainsLegendary( int arenaLevel ) { return AlwaysContains( RarityDefinition.RarityType.Legendary, arenaLevel ); }

	/// <summary>
	/// Whether some slot is sure to give a card of the rarity at the 1-based arena level.
	/// </summary>
	private bool AlwaysContains( RarityDefinition.RarityType rarity, int arenaLevel )
	{
		foreach( CrateSlotProbability slot in CrateRewardDefinitions )
		{
			if( slot.AlwaysGives( rarity, arenaLevel ) )
			{
				return true;
			}
		}
		return false;
	}
}
