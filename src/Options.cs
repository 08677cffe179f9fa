/// <summary>
/// The player's settings: the defaults, and the player's own once their profile has loaded.
/// </summary>
public static class Options
{
	public static bool HUDTextEnabled = true;

	public const float DefaultSFXVolume = 1.0f;
	public const float DefaultVOVolume = 1.0f;
	public const float DefaultMusicVolume = 0.8f;
	public const float DefaultCursorSpeed = 1.0f;
	public const float DefaultGraphicsSafeFrame = 1.0f;
	public const int DefaultGraphicsQuality = 2;

	public static PlayerOptionsData PlayerData;

	/// <summary>
	/// The settings kept on the device rather than in the profile. This build keeps none there.
	/// </summary>
	public static void LoadLocal()
	{
	}

	/// <summary>
	/// The player's graphics quality is applied.
	/// </summary>
	public static void SetPlayerData( PlayerOptionsData playerData )
	{
		PlayerData = playerData;
		UnityEngine.QualitySettings.SetQualityLevel( playerData.GraphicsQuality );
	}
}
