using UnityEngine;

/// <summary>
/// The player's clan, which came with the profile, is shown; then the battle history loads.
/// </summary>
public class GameState_LoadingPlayerClan : GameState
{
	public override void Update( float elapsedTime )
	{
		Clan clan = Singleton<PlayerManager>.Instance.DefaultPlayer.Clan;
		Debug.Log( clan == null ? "In no clan" : "In clan " + clan.Information.Name );
		GameState.Switch<GameState_LoadBattleHistory>();
	}
}
