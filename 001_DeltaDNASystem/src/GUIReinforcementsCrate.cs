/// <summary>
/// The reinforcements crate's button. It binds nothing of its own.
/// </summary>
public class GUIReinforcementsCrate : UIMappings
{
	public static GUIReinforcementsCrate Instance;
}
