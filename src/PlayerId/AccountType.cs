namespace PlayerId
{
	/// <summary>
	/// The kinds of platform account that a player's account links.
	/// </summary>
	public enum AccountType
	{
		None,
		Steam,
		PSN,
		XboxLive,
		GooglePlay,
		GameCenter
	}
}
