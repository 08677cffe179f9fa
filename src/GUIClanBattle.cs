/// <summary>
/// A clan battle's screen. It binds nothing of its own.
/// </summary>
public class GUIClanBattle : UIMappings
{
	public static GUIClanBattle Instance;
}
