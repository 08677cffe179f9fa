/// <summary>
/// Base for popups the queue tracks by name; ExecuteAction does nothing unless overridden.
/// </summary>
public abstract class PopupChecker
{
	protected PopupChecker()
	{
	
	}

	public virtual void ExecuteAction()
	{
	
	}

	public string PopupName
	{
		get { return _popupName; }
	}

	protected string _popupName = string.Empty;
}
