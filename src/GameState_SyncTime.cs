using System;

/// <summary>
/// Takes the server's time, the clock of the machine that the server runs on: this one.
/// </summary>
public class GameState_SyncTime : GameState
{
	public override void Activate()
	{
		ServerAPI_Time.SetServerTime( DateTime.UtcNow );
	}

	public override void Update( float elapsedTime )
	{
		GameState.Switch<GameState_DownloadData>();
	}
}
