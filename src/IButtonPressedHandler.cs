/// <summary>
/// A UI object that the controller's buttons reach while it is selected.
/// </summary>
public interface IButtonPressedHandler
{
	void OnControllerPressed( DrControllerEventData eventData );
}
