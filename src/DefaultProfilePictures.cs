/// <summary>
/// The pictures that a player may take for a profile. The art is not here.
/// </summary>
public class DefaultProfilePictures : Singleton<DefaultProfilePictures>
{
}
