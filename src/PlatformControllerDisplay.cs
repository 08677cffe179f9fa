/// <summary>
/// Which controller's button pictures the screens show. The art is not here.
/// </summary>
public class PlatformControllerDisplay : Singleton<PlatformControllerDisplay>
{
}
