// Stand-in for the PlayerIO SDK's connect call and its concrete session. There is no server:
// every user id connects, and the session's BigDB works on this machine (see BigDB.cs).
namespace PlayerIOClient
{
	public static class PlayerIO
	{
		public static void Connect(string userId, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			successCallback(new LocalClient(userId));
		}

		class LocalClient : Client
		{
			readonly string _userId;

			public LocalClient(string userId)
			{
				_userId = userId;
			}

			public override string ConnectUserId { get { return _userId; } }
			public override bool ShowBranding { get { return false; } }
			public override void Logout() {}

			protected override Multiplayer CreateMultiplayer() { return new Multiplayer(); }
			protected override BigDB CreateBigDB() { return new BigDB(); }
			protected override ErrorLog CreateErrorLog() { return new ErrorLog(); }
			protected override Notifications CreateNotifications() { return new Notifications(); }
			protected override GameFS CreateGameFS() { return new GameFS(); }
			protected override PayVault CreatePayVault() { return new PayVault(); }
			protected override PlayerInsight CreatePlayerInsight() { return new PlayerInsight(); }
			protected override GameRequests CreateGameRequests() { return new GameRequests(); }
			protected override Achievements CreateAchievements() { return new Achievements(); }
			protected override Yahoo CreateYahoo() { return new Yahoo(); }
			protected override OneScore CreateOneScore() { return new OneScore(); }
		}
	}
}
