using UnityEngine;

/// <summary>
/// The options screen: the player's sound volumes (effects, voice, music), cursor speed, safe
/// frame, card filter and graphics quality, each set saving the profile, and the support address.
/// SupportURL is read from the ConfigurationParameters table.
/// </summary>
public class GUIOptions : UIMappings
{
	public static string SupportURL;

	private enum Labels
	{
		SupportURL
	}

	private enum Values
	{
		SFXVolume,
		VOVolume,
		MusicVolume,
		CursorSpeed,
		GraphicsSafeFrame,
		CardFilter,
		GraphicsQuality
	}

	public GUIOptions()
	{
		AddLabels( typeof( Labels ), label => SupportURL );
		AddValues( typeof( Values ), GetValue, SetValue );
	}

	private static float GetValue( int value )
	{
		PlayerOptionsData options = Options.PlayerData;
		switch( (Values)value )
		{
			case Values.SFXVolume: return options.SFXVolume;
			case Values.VOVolume: return options.VOVolume;
			case Values.MusicVolume: return options.MusicVolume;
			case Values.CursorSpeed: return options.CursorSpeed;
			case Values.GraphicsSafeFrame: return options.GraphicsSafeFrame;
			case Values.CardFilter: return options.PreferredCardFilter;
			default: return options.GraphicsQuality;
		}
	}

	/// <summary>
	/// Nothing is saved while the options are loading.
	/// </summary>
	private static void SetValue( int value, float setting )
	{
		PlayerOptionsData options = Options.PlayerData;
		switch( (Values)value )
		{
			case Values.SFXVolume: options.SFXVolume = setting; break;
			case Values.VOVolume: options.VOVolume = setting; break;
			case Values.MusicVolume: options.MusicVolume = setting; break;
			case Values.CursorSpeed: options.CursorSpeed = setting; break;
			case Values.GraphicsSafeFrame: options.GraphicsSafeFrame = setting; break;
			case Values.CardFilter: options.PreferredCardFilter = (int)setting; break;
			default:
				options.GraphicsQuality = (int)setting;
				QualitySettings.SetQualityLevel( options.GraphicsQuality );
				break;
		}
		if( !options.Loading )
		{
			Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
		}
	}
}
