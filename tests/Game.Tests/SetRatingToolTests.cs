/*
 * Runs the set-rating tool against storage opened under the tools connection. UpdateState returns
 * false while the write is pending and true once it has finished. State then reads Completed or
 * Error, and storage shows whether the rating was written. Both an existing record and a new id
 * are covered, and a storage path in a missing folder forces the failure case.
 */
using System;
using PlayerIOClient;
using Xunit;

public class SetRatingToolTests
{
	[Fact]
	public void SetRatingCommitsTheRecordAndCompletes()
	{
		ServerAPI_Connection.Connect("tools");
		StorageCache existing = ServerAPI_Storage.LoadData("PlayerRating", "player-a");
		existing.DatabaseObject.Set("Rating", 1200);
		ServerAPI_Storage.CommitChanges(existing);

		// Covers overwriting a stored rating of 1200 and creating a record for an id never stored.
		foreach (string playerId in new[] { "player-a", "player-new-" + Guid.NewGuid() })
		{
			ToolProcess_SetRating tool = new ToolProcess_SetRating(playerId, 1550);
			Assert.False(tool.UpdateState());
			Assert.Equal(ToolProcess_Base.ToolProcessState.InProgress, tool.State);
			Assert.True(tool.UpdateState());
			Assert.Equal(ToolProcess_Base.ToolProcessState.Completed, tool.State);

			DatabaseObject stored = ServerAPI_Storage.LoadData("PlayerRating", playerId).DatabaseObject;
			Assert.True(stored.ExistsInDatabase);
			Assert.Equal(1550, stored.GetInt("Rating"));
		}
	}

	[Fact]
	public void AFailedCommitEndsInError()
	{
		// Points storage at a file in a missing folder so the commit fails; the variable is
		// cleared in finally so later tests are unaffected.
		Environment.SetEnvironmentVariable("PLAYERIO_DB", "/nonexistent-folder/players.json");
		try
		{
			ServerAPI_Connection.Connect("tools");
			ToolProcess_SetRating tool = new ToolProcess_SetRating("player-b", 800);
			Assert.False(tool.UpdateState());
			Assert.True(tool.UpdateState());
			Assert.Equal(ToolProcess_Base.ToolProcessState.Error, tool.State);
			Assert.False(ServerAPI_Storage.LoadData("PlayerRating", "player-b").DatabaseObject.ExistsInDatabase);
		}
		finally
		{
			Environment.SetEnvironmentVariable("PLAYERIO_DB", null);
		}
	}
}
