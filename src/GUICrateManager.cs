/*
 * Holds the crates screen's two lists, the player's crate slots and the shop's crates, and gives
 * them to the screen by list number. SyncCrates rebuilds both, so the screen shows what they held
 * at the last call.
 */
using System.Collections.Generic;

/// <summary>
/// The crates screen: the player's crate slots, an empty slot showing no crate; the crates that
/// the shop sells at the player's arena.
/// </summary>
public class GUICrateManager : UIMappings
{
	public static GUICrateManager Instance = new GUICrateManager();

	private readonly List<GUICrate> _slots = new List<GUICrate>();
	private readonly List<GUICrate> _shop = new List<GUICrate>();

	private enum Lists
	{
		CrateSlots,
		ShopCrates
	}

	public GUICrateManager()
	{
		AddValues( typeof( Lists ), list => GetList( list ).Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < GetList( list ).Count ? GetList( list )[index] : null );
	}

	private List<GUICrate> GetList( int list )
	{
		// Any list number other than CrateSlots reads the shop.
		return (Lists)list == Lists.CrateSlots ? _slots : _shop;
	}

	public void SyncCrates()
	{
		_slots.Clear();
		foreach( PendingCrate crate in Singleton<CrateManager>.Instance.PlayerData.CrateSlots )
		{
			// An empty slot stays null, so list indices match the player's slot indices.
			_slots.Add( crate == null ? null : new GUICrate { Crate = crate } );
		}

		_shop.Clear();
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		// With no default player the shop stays empty. Each shop crate is a new PendingCrate at
		// the player's current arena, which sets its purchase cost.
		for( int i = 0; player != null && i < GameData<GameData_Crates>.Instance.NumCrates; i++ )
		{
			CrateDefinition definition = GameData<GameData_Crates>.Instance.GetCrate( i );
			// Crates not marked DisplayInShop are skipped.
			if( definition.DisplayInShop )
			{
				_shop.Add( new GUICrate { Crate = new PendingCrate( definition, player.PlayerRating.Arena ) } );
			}
		}
	}
}
