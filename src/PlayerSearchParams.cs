/// <summary>
/// What the tools' player search looks for: an alias of an account type, and the range of
/// ratings that the results are filtered to (no bound when zero).
/// </summary>
public class PlayerSearchParams
{
	public string Alias = string.Empty;
	public int AccoutType;
	public int MinRating;
	public int MaxRating;
}
