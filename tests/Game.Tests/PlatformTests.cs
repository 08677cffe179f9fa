/*
 * Tests of platform-dependent behaviour, run by setting Application.platform or the culture for
 * one test and restoring WindowsPlayer and the saved culture in finally blocks. They cover where a
 * new player's location comes from, when the startup music plays, how saved options and the
 * quality level set camera effects, the scene profiler's on and off switches, and which
 * achievement handler each platform gets. Objects a test builds in the scene are destroyed before
 * it ends.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	/// <summary>
	/// Three 0.1 s frames give the location lookup time to finish before LocationId is read.
	/// </summary>
	static string LocationOfANewPlayer()
	{
		Player player = TestGame.LoadPlayer("located-" + Guid.NewGuid().ToString("N"));
		for (int frame = 0; frame < 3; frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
		return player.PlayerRating.LocationId;
	}

	[Fact]
	public void OnAndroidTheCountryComesFromTheLocaleElsewhereTheDummyGivesInternational()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// On Android a French culture gives FR from the locale's region; the invariant culture
			// has no region, giving International.
			Application.platform = RuntimePlatform.Android;
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			Assert.Equal("FR", LocationOfANewPlayer());
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Assert.Equal("International", LocationOfANewPlayer());
		}
		finally
		{
			Application.platform = RuntimePlatform.WindowsPlayer;
			CultureInfo.CurrentCulture = culture;
		}
		// Back on Windows the dummy geolocation is used, which logs its failure and gives
		// International.
		string log = "";
		string location = null;
		log = Log.During(() => location = LocationOfANewPlayer());
		Assert.Equal("International", location);
		Assert.Contains("Geolocation failed : Using dummy. No geolocation.", log);
	}

	[Fact]
	public void TheStartupMusicPlaysAtOnceButOnMobileWaitsUntilAllowed()
	{
		try
		{
			foreach (RuntimePlatform platform in new[] { RuntimePlatform.WindowsPlayer, RuntimePlatform.Android })
			{
				Application.platform = platform;
				// Instance is cleared so the new launcher can register itself.
				StartupMusicLauncher.Instance = null;
				GameObject music = new GameObject("StartupMusic");
				AudioSource source = music.AddComponent<AudioSource>();
				bool mobile = platform == RuntimePlatform.Android;
				// On Windows adding the launcher plays the music at once; on Android it plays only
				// when EnableAudioSource(true) is called, and either way deactivating the object
				// disables the source.
				Assert.Equal(!mobile, Log.During(() => music.AddComponent<StartupMusicLauncher>()).Contains("Sound StartupMusic plays"));
				Assert.Equal(mobile, Log.During(() => StartupMusicLauncher.Instance.EnableAudioSource(true)).Contains("Sound StartupMusic plays"));
				Assert.True(source.enabled);
				music.SetActive(false);
				Assert.False(source.enabled);
				UnityEngine.Object.Destroy(music);
			}
		}
		finally
		{
			Application.platform = RuntimePlatform.WindowsPlayer;
		}
	}

	[Fact]
	public void TheOptionsAreSavedAndTheirQualityLevelSetsTheImageEffectsAndDepthMode()
	{
		string id = "options-" + Guid.NewGuid().ToString("N");
		TestGame.LoadPlayer(id);
		UIMappings options = (UIMappings)UIVariableMappingManager.GetMapping("Options");
		options.SetValue("MusicVolume", 0.25f);
		options.SetValue("CardFilter", 3);
		Assert.Equal("https://support.example.com", options.GetLabel("SupportURL"));
		GameObject cameraObject = new GameObject("QualityCamera");
		Camera camera = cameraObject.AddComponent<Camera>();
		UnityStandardAssets.CinematicEffects.Bloom bloom = cameraObject.AddComponent<UnityStandardAssets.CinematicEffects.Bloom>();
		UnityStandardAssets.CinematicEffects.LensAberrations lens = cameraObject.AddComponent<UnityStandardAssets.CinematicEffects.LensAberrations>();
		QualitySettingsBinding binding = cameraObject.AddComponent<QualitySettingsBinding>();
		// One entry for the Fast quality turns bloom off, naming it by its type's full name; lens
		// aberrations isn't listed and stays on.
		binding.ImageEffectsEntries = new[]
		{
			new QualitySettingsBinding.ImageEffectsEntry
			{
				QualityName = "Fast",
				ImageEffectSettings = new[] { new QualitySettingsBinding.ImageEffectEnabledEntry { EffectName = bloom.GetType().ToString(), Enabled = false } }
			}
		};
		// Level 1 is expected to match Fast, giving bloom off and depth normals; level 0 below has
		// no entry, so bloom comes back and depth mode is plain Depth.
		options.SetValue("GraphicsQuality", 1);
		EngineLoop.RunFrame(0.1f);
		Assert.False(bloom.enabled);
		Assert.True(lens.enabled);
		Assert.Equal(DepthTextureMode.DepthNormals, camera.depthTextureMode);

		options.SetValue("GraphicsQuality", 0);
		EngineLoop.RunFrame(0.1f);
		Assert.True(bloom.enabled);
		Assert.Equal(DepthTextureMode.Depth, camera.depthTextureMode);
		UnityEngine.Object.Destroy(cameraObject);

		// The next start finds them again.
		EngineLoop.RunFrame(0.1f);
		TestGame.LoadPlayer(id);
		options = (UIMappings)UIVariableMappingManager.GetMapping("Options");
		Assert.Equal(0.25f, options.GetValue("MusicVolume"));
		Assert.Equal(3f, options.GetValue("CardFilter"));
		// Reloading the same id brings back the volume, the card filter and quality level 0.
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TheProfilersABTestsSwitchObjectsLightsEffectsAndShadows()
	{
		GameObject scene = new GameObject("ProfiledScene");
		GameObject props = new GameObject("Props");
		props.transform.SetParent(scene.transform);
		Light light = scene.AddComponent<Light>();
		Camera camera = scene.AddComponent<Camera>();
		UnityStandardAssets.CinematicEffects.Bloom bloom = scene.AddComponent<UnityStandardAssets.CinematicEffects.Bloom>();

		// With ActiveDuringTest set, setup turns the props off and PreTest turns them on; the
		// description joins the object's name and its parent's.
		SceneProfilerEntry objects = new SceneProfilerEntry { Type = SceneProfilerEntry.ProfilerEntryType.GameObject, TestObject = props, ActiveDuringTest = true };
		objects.SetupLogic(camera);
		Assert.False(props.activeSelf);
		objects.Logic.PreTest();
		Assert.True(objects.Logic.IsEnabled());
		objects.Logic.PostTest();
		Assert.Equal("Props.ProfiledScene", objects.Logic.GetDescription());

		// The lighting entry turns the scene's light off for the test and back on afterwards.
		SceneProfilerEntry lights = new SceneProfilerEntry { Type = SceneProfilerEntry.ProfilerEntryType.Lighting };
		lights.SetupLogic(camera);
		lights.Logic.PreTest();
		Assert.False(light.enabled);
		lights.Logic.PostTest();
		Assert.True(light.enabled);

		// The bloom entry turns bloom off during the test and back on afterwards.
		SceneProfilerEntry effect = new SceneProfilerEntry { Type = SceneProfilerEntry.ProfilerEntryType.ScreenEffect, FullscreenEffect = SceneProfilerEntry.ScreenEffect.Bloom };
		effect.SetupLogic(camera);
		effect.Logic.PreTest();
		Assert.False(bloom.enabled);
		effect.Logic.PostTest();
		Assert.True(effect.Logic.IsEnabled());

		// The shadows entry sets soft shadows during the test and puts back None, the light's
		// starting value.
		SceneProfilerEntry shadows = new SceneProfilerEntry { Type = SceneProfilerEntry.ProfilerEntryType.Shadows, ShadowSetting = LightShadows.Soft };
		shadows.SetupLogic(camera);
		shadows.Logic.PreTest();
		Assert.Equal(LightShadows.Soft, light.shadows);
		Assert.Equal("Shadows to Soft", shadows.Logic.GetDescription());
		shadows.Logic.PostTest();
		Assert.Equal(LightShadows.None, light.shadows);

		// Frame times: 4 frames in 0.1 s average 25 ms, 40 fps.
		shadows.NumFrames = 4;
		// FPS is frames over time, 4 / 0.1 = 40, checked to six decimal places.
		shadows.TotalTime = 0.1;
		Assert.Equal(40, shadows.Logic.FPS, 6);
		UnityEngine.Object.Destroy(scene);
	}

	[Fact]
	public void EachPlatformGetsItsAchievementHandler()
	{
		TestGame.LoadPlayer("achiever-" + Guid.NewGuid().ToString("N"));
		try
		{
			foreach (RuntimePlatform platform in new[] { RuntimePlatform.WindowsPlayer, RuntimePlatform.Android })
			{
				Application.platform = platform;
				// The manager is destroyed and recreated so it picks the handler for the platform
				// just set; Reset and reloading the definitions start each pass afresh.
				Singleton<AchievementManager>.Destroy();
				Singleton<AchievementManager>.Create();
				AchievementManager achievements = Singleton<AchievementManager>.Instance;
				achievements.Reset();
				achievements.LoadAchievementDefinitions();
				achievements.RequestUpdate();
				string log = Log.During(() => achievements.Update());
				// The Google Play player is never signed in here, so nothing is sent yet.
				Assert.Equal(platform == RuntimePlatform.WindowsPlayer, log.Contains("AchievementPlatform_Dummy Set Progress"));
			}
		}
		finally
		{
			Application.platform = RuntimePlatform.WindowsPlayer;
			// The manager is recreated under WindowsPlayer so later tests get that handler.
			Singleton<AchievementManager>.Destroy();
			Singleton<AchievementManager>.Create();
		}
	}
}
