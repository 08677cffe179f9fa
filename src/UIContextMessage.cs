/// <summary>
/// A message that explains the screen it is on. It binds nothing of its own.
/// </summary>
public class UIContextMessage : UIMappings
{
	public static UIContextMessage Instance;
}
