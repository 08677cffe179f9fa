/// <summary>
/// The pop-ups of command points gained in a battle. The art is not here, so none is shown.
/// </summary>
public class CommandPointsPopupManager : Singleton<CommandPointsPopupManager>
{
	public void OnUpdate( float elapsedTime )
	{
	}
}
