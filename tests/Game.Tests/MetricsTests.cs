/*
 * Checks what a new player's first start records, then how PlayerMetrics.HomeStateUpdate treats a
 * clock moved within the same day and three days on, before restoring the server time.
 */
using System;
using Xunit;

public class MetricsTests
{
	[Fact]
	public void ANewDayIsCountedBackedUpAndRetained()
	{
		string id = "metrics-" + Guid.NewGuid().ToString("N");
		Player player = TestGame.LoadPlayer(id);
		// The start counted today, the first day.
		DateTime start = ServerAPI_Time.Now;
		Assert.Equal(1, player.PlayerStats.TotalUniqueDaysPlayed);
		Assert.Equal(start.Date, player.PlayerStats.FirstLogin.Date);

		player.PlayerStats.DailyWins = 2;
		ServerAPI_Time.SetServerTime(start.AddSeconds(1));
		PlayerMetrics.HomeStateUpdate();
		Assert.Equal(2, player.PlayerStats.DailyWins);

		ServerAPI_Time.SetServerTime(start.AddDays(3));
		// Three days later the daily wins reset, a second unique day is counted, and retention
		// reads 3 days from the first login.
		PlayerMetrics.HomeStateUpdate();
		ServerAPI_Time.SetServerTime(DateTime.UtcNow);
		Assert.Equal(0, player.PlayerStats.DailyWins);
		Assert.Equal(2, player.PlayerStats.TotalUniqueDaysPlayed);
		Assert.Equal(3, PlayerMetrics.CalculateRetentionDays());
		Assert.Equal(start.Date, player.PlayerStats.FirstLogin.Date);

		// Fourteen starting cards at level 1, out of 74 levels in all: 18 percent.
		Assert.Equal(18f, PlayerProgress.CalculateProgress(player));
	}
}
