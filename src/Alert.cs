using UnityEngine;

/// <summary>
/// A message box: a title, a message and up to two buttons, shown for a reason.
/// </summary>
public class Alert : Singleton<Alert>
{
	public enum AlertShownReason
	{
		NetworkingIssue
	}

	public string Title;
	public string Message;

	public void Show( AlertShownReason reason, string title, string message, string button1, string button2 )
	{
		Title = title;
		Message = message;
		Debug.Log( "Alert (" + reason + ") " + title + ": " + message );
		GUIHelper.SetUIVisible( "Alert", true );
	}
}
