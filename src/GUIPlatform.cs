/// <summary>
/// What the screens show for the platform. It binds nothing of its own.
/// </summary>
public class GUIPlatform : UIMappings
{
}
