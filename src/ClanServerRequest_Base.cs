/// <summary>
/// A request about clans to the server; Update advances it and says when it has finished.
/// </summary>
public abstract class ClanServerRequest_Base
{
	public enum LoadState
	{
		NotStarted,
		InProgress,
		Complete,
		Error
	}

	protected LoadState _state = LoadState.NotStarted;

	public LoadState State
	{
		get { return _state; }
	}

	/// <summary>
	/// True once the request is Complete or has failed.
	/// </summary>
	public abstract bool Update();
}
