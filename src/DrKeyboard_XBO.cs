/// <summary>
/// The platform layer's Xbox virtual keyboard: the last one opened, while it is up. None opens on
/// this machine.
/// </summary>
public static class DrKeyboard_XBO
{
	public class Keyboard
	{
		public bool active;
	}

	public static Keyboard LastKeyboard;
}
