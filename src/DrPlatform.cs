/// <summary>
/// The platform layer: which platform the game runs on, by the platform the engine runs as; the
/// Windows build is the Steam one.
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

	public static DrPlatformType CurrentPlatform
	{
		get
		{
			switch( UnityEngine.Application.platform )
			{
				case UnityEngine.RuntimePlatform.Android: return DrPlatformType.Google;
				case UnityEngine.RuntimePlatform.IPhonePlayer: return DrPlatformType.iOS;
				case UnityEngine.RuntimePlatform.PS4: return DrPlatformType.PS4;
				case UnityEngine.RuntimePlatform.XboxOne: return DrPlatformType.XBOXONE;
				default: return DrPlatformType.Steam;
			}
		}
	}

	/// <summary>
	/// Mobile stands for any of the phone platforms.
	/// </summary>
	public static bool IsCurrentPlatform( DrPlatformType platform )
	{
		DrPlatformType current = CurrentPlatform;
		return current == platform || ( platform == DrPlatformType.Mobile && ( current == DrPlatformType.iOS || current == DrPlatformType.Google || current == DrPlatformType.Amazon ) );
	}

	/// <summary>
	/// UI objects light up under a pointer, which the PC has.
	/// </summary>
	public static bool IsUIHighlightEnabled
	{
		get { return CurrentPlatform == DrPlatformType.PC || CurrentPlatform == DrPlatformType.Steam; }
	}
}
