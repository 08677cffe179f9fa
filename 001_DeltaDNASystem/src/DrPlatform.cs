/// <summary>
/// The platform layer: which platform the game runs on. This build is the PC one.
/// </summary>
public class DrPlatform
{
	public enum DrPlatformType
	{
		PC,
		Steam,
		PS4,
		XBOXONE,
		iOS,
		Google,
		Amazon,
		Yahoo,
		Mobile
	}

	/// <summary>
	/// UI objects light up under a pointer, which this PC build has.
	/// </summary>
	public static bool IsUIHighlightEnabled
	{
		get { return true; }
	}
}
