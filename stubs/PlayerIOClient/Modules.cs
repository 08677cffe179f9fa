// Stand-in for the PlayerIO SDK's service modules that the game never calls: plain classes, so
// that a Client can make and cache each one.
namespace PlayerIOClient
{
	public class ErrorLog {}
	public class Notifications {}
	public class GameFS {}
	public class PayVault {}
	public class PlayerInsight {}
	public class GameRequests {}
	public class Achievements {}
	public class Yahoo {}
	public class OneScore {}
}
