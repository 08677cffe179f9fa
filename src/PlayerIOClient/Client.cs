/*
 * Gives access to a set of service objects, each created on first use by a protected factory that
 * a subclass supplies, then kept for the life of the client. Subclasses also provide the connect
 * user id, the branding flag and logout behaviour.
 */
namespace PlayerIOClient
{
	public abstract class Client
	{
		public abstract string ConnectUserId { get; }
		public abstract bool ShowBranding { get; }

		Multiplayer multiplayer;
		protected abstract Multiplayer CreateMultiplayer();
		/// <summary>
		/// The ?? assignment calls CreateMultiplayer only while the field is null, so later reads
		/// return the same instance; a factory that returns null is called again on the next read.
		/// </summary>
		public Multiplayer Multiplayer { get { return multiplayer ?? (multiplayer = CreateMultiplayer()); } }

		public abstract void Logout();

		BigDB bigDB;
		protected abstract BigDB CreateBigDB();
		public BigDB BigDB { get { return bigDB ?? (bigDB = CreateBigDB()); } }

		ErrorLog errorLog;
		protected abstract ErrorLog CreateErrorLog();
		public ErrorLog ErrorLog { get { return errorLog ?? (errorLog = CreateErrorLog()); } }

		Notifications notifications;
		protected abstract Notifications CreateNotifications();
		public Notifications Notifications { get { return notifications ?? (notifications = CreateNotifications()); } }

		GameFS gameFS;
		protected abstract GameFS CreateGameFS();
		public GameFS GameFS { get { return gameFS ?? (gameFS = CreateGameFS()); } }
		
		PayVault payVault;
		protected abstract PayVault CreatePayVault();
		public PayVault PayVault { get { return payVault ?? (payVault = CreatePayVault()); } }

		PlayerInsight playerInsight;
		protected abstract PlayerInsight CreatePlayerInsight();
		public PlayerInsight PlayerInsight { get { return playerInsight ?? (playerInsight = CreatePlayerInsight()); } }

		GameRequests gameRequests;
		protected abstract GameRequests CreateGameRequests();
		public GameRequests GameRequests { get { return gameRequests ?? (gameRequests = CreateGameRequests()); } }

		Achievements achievements;
		protected abstract Achievements CreateAchievements();
		public Achievements Achievements { get { return achievements ?? (achievements = CreateAchievements()); } }

		Yahoo yahoo;
		protected abstract Yahoo CreateYahoo();
		public Yahoo Yahoo { get { return yahoo ?? (yahoo = CreateYahoo()); } }

		OneScore oneScore;
		protected abstract OneScore CreateOneScore();
		/// <summary>
		/// The cache fields are private, so subclasses cannot reset them, and nothing in this class
		/// clears them.
		/// </summary>
		public OneScore OneScore { get { return oneScore ?? (oneScore = CreateOneScore()); } }
	}
}
