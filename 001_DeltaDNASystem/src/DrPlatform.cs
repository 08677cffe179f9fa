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
}
