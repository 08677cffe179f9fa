/*
 * Static hooks that keep the default player's play statistics. HomeStateUpdate does new-day
 * bookkeeping by comparing the stored last login with now, sets the first login once, then
 * overwrites the last login. FrameUpdate adds elapsed seconds, and CalculateRetentionDays gives
 * whole days between the first and last login.
 */
using System;
using UnityEngine;

public class PlayerMetrics
{
    public static void HomeStateUpdate()
    {
        DateTime now = ServerAPI_Time.Now;

        // Check if we're on a new day
        DateTime lastLogin = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerLastLogin.LastLogin;
        // The stored last login must be read before it is overwritten with now further down, or no
        // new day is ever seen.
        if (lastLogin.DayOfYear != now.DayOfYear)
        {
            // Reset the per-day stats
            Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.DailyWins = 0;
            // Update the days played
            Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.TotalUniqueDaysPlayed += 1;

            // The backup is taken after the daily counters change.
            Player.Backup(Singleton<PlayerManager>.Instance.DefaultPlayer, string.Empty, string.Empty, string.Empty);
        }
        // Zero ticks means the first login was never recorded.
        if (Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.FirstLogin.Ticks == 0)
        {
            Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.FirstLogin = now;
        }
        Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerLastLogin.LastLogin = now;

        Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
    }

    public static void FrameUpdate(float elapsedTime)
    {
        // Frames that run before any player exists are skipped rather than throwing.
        if (Singleton<PlayerManager>.Instance != null && Singleton<PlayerManager>.Instance.DefaultPlayer != null)
        {
            Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.TotalSecondsPlayed += elapsedTime;
        }
    }

    /// <summary>
    /// Figures out the number of days their first login was to their last
    /// </summary>
    /// <returns></returns>
    public static int CalculateRetentionDays()
    {
        if (Singleton<PlayerManager>.Instance != null && Singleton<PlayerManager>.Instance.DefaultPlayer != null)
        {
            DateTime firstLogin = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.FirstLogin;
            if (firstLogin.Ticks == 0 || Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerLastLogin.LastLogin.Ticks == 0)
            {
                return 0;
            }
            TimeSpan difference = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerLastLogin.LastLogin - Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.FirstLogin;
            // The cast truncates. For example, 2 days 23 hours gives 2.
            return (int)difference.TotalDays;
        }

        return 0;
    }
}
