// Stand-in for the PlayerIO SDK's error: what a failed call hands to its error callback.
namespace PlayerIOClient
{
	public class PlayerIOError
	{
		public PlayerIOError(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
