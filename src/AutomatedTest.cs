/// <summary>
/// Base for automated tests: an activation, a deactivation and an update step that receives the
/// elapsed time.
/// </summary>
public abstract class AutomatedTest 
{
    public abstract void Activate();
    public abstract void Deactivate();
    public abstract void Update(float elapsedTime);
}
