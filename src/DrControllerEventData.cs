/// <summary>
/// A controller button going down, being held or coming up.
/// </summary>
public class DrControllerEventData
{
	public enum Button
	{
		None,
		Submit,
		Cancel,
		Up,
		Down,
		Left,
		Right
	}

	public enum ButtonState
	{
		Down,
		Held,
		Up
	}

	public Button Action;
	public ButtonState State;
}
