using System.Collections.Generic;

/// <summary>
/// The tutorials' state: the current tutorial, and the states that the tutorials have put GUI
/// objects in, by the object's path.
/// </summary>
public class GUITutorialState : UIMappings
{
	public static readonly Dictionary<string, string> ObjectStates = new Dictionary<string, string>();

	private enum Labels
	{
		CurrentTutorial,
		ObjectStates
	}

	public GUITutorialState()
	{
		AddLabels( typeof( Labels ), label =>
		{
			if( (Labels)label == Labels.ObjectStates )
			{
				return string.Join( "\n", ObjectStates );
			}
			TutorialDefinition current = Singleton<TutorialManager>.Instance.Current;
			return current == null ? string.Empty : current.Id;
		} );
	}
}
