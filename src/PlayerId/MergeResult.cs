namespace PlayerId
{
	/// <summary>
	/// The user's answer to two accounts claiming the same platform account: which one to keep.
	/// </summary>
	public enum MergeResult
	{
		KeepFirst,
		KeepSecond
	}
}
