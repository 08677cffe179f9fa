/// <summary>
/// Lifecycle for queued tool operations: the first UpdateState call moves from Uninitialized to
/// InProgress and runs Execute, every call then runs Update, and the return value becomes true once
/// a subclass sets Completed or Error.
/// </summary>
public abstract class ToolProcess_Base
{
    public enum ToolProcessState
    {
        Uninitialized = 0,
        InProgress,
        Completed,
        Error
    }

    protected ToolProcessState _state;

    public bool UpdateState()
    {
        if ( _state == ToolProcessState.Uninitialized )
        {
            _state = ToolProcessState.InProgress;
            Execute();
        }
        Update();
        return Finished;
    }

    public abstract void Execute();
    public abstract void Update();
    public abstract string GetUIDescription();

    public ToolProcessState State { get { return _state; } }
    public bool Finished { get { return _state == ToolProcessState.Completed || _state == ToolProcessState.Error; } }
}
