using UnityEngine;

/// <summary>
/// Asks the player to rate the game in the platform's store. The store here has no review page,
/// so the game can't be rated.
/// </summary>
public class AppRatingManager : Singleton<AppRatingManager>
{
	public static AppRatingManager AppRatingInstance
	{
		get { return Instance; }
	}

	public static void CreateAppRatingManager()
	{
		Create();
	}

	public bool CanRateApp
	{
		get { return false; }
	}

	public void AskForReview()
	{
		Debug.Log( "No store review page to show" );
	}
}
