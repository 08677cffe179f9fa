/*
 * Checks that analytics events wait until the login singleton's delayed init has run, and that
 * later events then carry the player's state. The test recreates that singleton so it starts with
 * no session, captures log output around each step, and finds each event by the start of its
 * logged line. The level-up event is checked for the player's level, supplies, arena and card
 * collection.
 */
using System;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void EventsCarryThePlayersStateAndWaitForTheSession()
	{
		// A fresh Guid in the id gives a player that no other test has loaded.
		Player player = TestGame.LoadPlayer("analytics-" + Guid.NewGuid().ToString("N"));
		// Destroy then Create gives a login whose DelayedInit hasn't run, so the focus event below
		// has to queue.
		Singleton<DeltaDNASystem.DeltaDNALogin>.Destroy();
		Singleton<DeltaDNASystem.DeltaDNALogin>.Create();

		// Before the session starts, events wait.
		string waiting = Log.During(() => DeltaDNASystem.FocusEvent.Send(false));
		Assert.DoesNotContain("DDNA", waiting);
		string flushed = Log.During(() => Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit());
		Assert.Contains("DDNA event focus entry=out", flushed);

		string log = Log.During(() =>
		{
			player.PlayerInfo.AddXP(25);
			player.DonatedCards("Infantry", 1);
			Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue(NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToLoad, "lost");
			DeltaDNASystem.UiInteractionEvent.Send(new UnityEngine.GameObject("PlayButton"), "Click");
		});
		string[] lines = log.Split('\n');
		// Array.Find gives null when no levelUp line was logged, and the Contains checks below
		// then fail on it.
		string levelUp = Array.Find(lines, line => line.StartsWith("DDNA event levelUp"));
		// Adding 25 XP takes the player from level 1 to level 2.
		Assert.Contains("levelUpName=2", levelUp);
		Assert.Contains("userLevel=2", levelUp);
		Assert.Contains("userSupplyBalance=500", levelUp);
		Assert.Contains("arenaLvl=1", levelUp);
		// Both collection fields are comma-framed lists of eight entries: card numbers 1 to 8,
		// each at level 1.
		Assert.Contains("playerCollection=,1,2,3,4,5,6,7,8,", levelUp);
		Assert.Contains("playerCollectionLevel=,1,1,1,1,1,1,1,1,", levelUp);
		Assert.Contains(lines, line => line.StartsWith("DDNA event donateCard") && line.Contains("cardName=Infantry"));
		Assert.Contains(lines, line => line.StartsWith("DDNA event playerError") && line.Contains("errorType=PlayerDataFailedToLoad"));
		Assert.Contains(lines, line => line.StartsWith("DDNA event uiInteraction") && line.Contains("UIName=/PlayButton") && line.Contains("UIType=Unknown"));
	}
}
