/// <summary>
/// The tutorial character's panel and the overlay panel, each the id of the text that it shows,
/// and the GUI's events that the current tutorial answers, one function each: the screens and the
/// tutorial character call them as they show, hide or are pressed.
/// </summary>
public class GUITutorial : UIMappings
{
	public static GUITutorial Instance = new GUITutorial();

	public string Panel = string.Empty;
	public string OverlayPanel = string.Empty;

	private enum Labels
	{
		Panel,
		OverlayPanel
	}

	private enum GUIEvents
	{
		FirstBattle,
		BattleButtonPressed,
		BattleHomeVisible,
		BattleHomeHidden,
		BeginBattle,
		TabChanged,
		TheaterInfoVisible,
		TheaterInfoHidden,
		TutorialCharacterHidden
	}

	public GUITutorial()
	{
		AddLabels( typeof( Labels ), label => (Labels)label == Labels.Panel ? Panel : OverlayPanel );
		AddFunctions( typeof( GUIEvents ), guiEvent =>
		{
			if( (GUIEvents)guiEvent == GUIEvents.TutorialCharacterHidden )
			{
				GUIHelper.SetUIVisible( "TutorialCharacter", false );
			}
			Singleton<TutorialManager>.Instance.OnGUIEvent( ( (GUIEvents)guiEvent ).ToString() );
		} );
	}
}
