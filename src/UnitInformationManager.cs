using UnityEngine;

/// <summary>
/// Plays a unit's demonstration on its information screen. The demonstrations are art that this
/// build doesn't have, so a card without one shows none.
/// </summary>
public class UnitInformationManager : Singleton<UnitInformationManager>
{
	public UnitInformationReplay Playing;

	public void StartReplay( UnitInformationReplay replay )
	{
		Playing = replay;
	}

	public void EndReplay( UnitInformationReplay replay )
	{
		if( Playing == replay )
		{
			Playing = null;
		}
	}
}
