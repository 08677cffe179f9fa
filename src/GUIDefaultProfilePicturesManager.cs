/// <summary>
/// The default profile pictures screen. It binds nothing of its own.
/// </summary>
public class GUIDefaultProfilePicturesManager : UIMappings
{
	public static GUIDefaultProfilePicturesManager Instance;
}
