/// <summary>
/// The account conflict screen: the two profiles that claim the platform account, by name and
/// level, and the user's choice: keep the first, keep the second, or cancel (the platform account
/// is unlinked, and the game goes on as before).
/// </summary>
public class GUIAccountConflict : UIMappings
{
	public static GUIAccountConflict Instance;

	private enum Labels
	{
		Player1,
		Player2
	}

	private enum Function
	{
		KeepFirst,
		KeepSecond,
		Cancel
	}

	public GUIAccountConflict()
	{
		AddLabels( typeof( Labels ), GetLabel );
		AddFunctions( typeof( Function ), ExecuteGUIAccountConflict );
	}

	private static GameState_AccountConflict Conflict
	{
		get { return GameState.Instance<GameState_AccountConflict>(); }
	}

	private string GetLabel( int label )
	{
		Player player = (Labels)label == Labels.Player1 ? Conflict.PlayerData1 : Conflict.PlayerData2;
		return player == null || !player.Ready ? string.Empty : player.Id + " " + player.PlayerInfo.DisplayName + " level " + player.PlayerInfo.Level;
	}

	/// <summary>
	/// The choices act only while the conflict is the current state.
	/// </summary>
	private void ExecuteGUIAccountConflict( int function )
	{
		if( GameState.Current != Conflict )
		{
			return;
		}
		switch( (Function)function )
		{
			case Function.KeepFirst:
				Conflict.SetResponse( PlayerId.MergeResult.KeepFirst );
				break;
			case Function.KeepSecond:
				Conflict.SetResponse( PlayerId.MergeResult.KeepSecond );
				break;
			case Function.Cancel:
				Conflict.CancelMergeResolution();
				GameState.Switch<GameState_FrontEnd>();
				break;
		}
	}
}
