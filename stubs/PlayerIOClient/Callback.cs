// Stand-in for the PlayerIO SDK's callback delegates.
namespace PlayerIOClient
{
	public delegate void Callback();
	public delegate void Callback<T>(T value);
}
