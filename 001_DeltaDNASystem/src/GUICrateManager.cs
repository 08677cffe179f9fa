using System.Collections.Generic;

/// <summary>
/// The crates screen: the player's crate slots, an empty slot showing no crate.
/// </summary>
public class GUICrateManager : UIMappings
{
	public static GUICrateManager Instance = new GUICrateManager();

	private readonly List<GUICrate> _slots = new List<GUICrate>();

	private enum Lists
	{
		CrateSlots
	}

	public GUICrateManager()
	{
		AddValues( typeof( Lists ), list => _slots.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < _slots.Count ? _slots[index] : null );
	}

	public void SyncCrates()
	{
		_slots.Clear();
		foreach( PendingCrate crate in Singleton<CrateManager>.Instance.PlayerData.CrateSlots )
		{
			_slots.Add( crate == null ? null : new GUICrate { Crate = crate } );
		}
	}
}
