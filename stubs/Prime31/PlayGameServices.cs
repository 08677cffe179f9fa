// Stand-in for the Prime31 Google Play Game Services plugin. There is no Google Play here: the
// player is never signed in, and an achievement call only fails with that reason.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public enum eGPGAchievementState
	{
		Hidden,
		Revealed,
		Unlocked
	}

	public class GPGAchievementMetadata
	{
		public string achievementId;
		public int completedSteps;
		public int numberOfSteps;
		public eGPGAchievementState state;
	}

	public static class GPGManager
	{
#pragma warning disable 67 // a stand-in that never succeeds never raises these
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, bool> incrementAchievementSucceededEvent;
		public static event Action<string, string> incrementAchievementFailedEvent;
#pragma warning restore 67

		internal static void Fail(string id, bool increment)
		{
			Action<string, string> failed = increment ? incrementAchievementFailedEvent : unlockAchievementFailedEvent;
			if (failed != null)
			{
				failed(id, "not signed in");
			}
		}
	}

	public static class PlayGameServices
	{
		public static bool isSignedIn()
		{
			return false;
		}

		/// <summary>
		/// Always an empty list in this stub, whereas the plugin returns the metadata of the game's
		/// achievements.
		/// </summary>
		public static List<GPGAchievementMetadata> getAllAchievementMetadata()
		{
			return new List<GPGAchievementMetadata>();
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			// The failure event fires before this returns, and showsCompletionNotification is
			// ignored.
			GPGManager.Fail(achievementId, false);
		}

		public static void incrementAchievement(string achievementId, int numSteps)
		{
			GPGManager.Fail(achievementId, true);
		}
	}
}
