using UnityEngine;

/// <summary>
/// Connects to the server as the signed-in account.
/// </summary>
public class GameState_Connecting : GameState
{
	public override void Activate()
	{
		Debug.Log( "Connecting as " + PlayerId.PlayerIdManager.Instance.CurrentAccount.Id );
		ServerAPI_Connection.Connect( PlayerId.PlayerIdManager.Instance.CurrentAccount.Id );
	}

	public override void Update( float elapsedTime )
	{
		if( ServerAPI_Connection.DefaultConnection.PlayerIOClient != null )
		{
			GameState.Switch<GameState_DeterminePort>();
		}
	}
}
