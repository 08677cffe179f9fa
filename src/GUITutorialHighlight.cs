using System;
using System.Collections.Generic;

/// <summary>
/// The highlights and UI hidings that the tutorials switch on and off, shown as a state each
/// ("Enabled" or "Disabled"), with the front end's tab highlights and the battle card highlighted.
/// </summary>
public class GUITutorialHighlight : UIMappings
{
	public enum States
	{
		BattleAllCardHighlight,
		BattleCardHighlight,
		BattleTimer,
		BeginBattle,
		CPBarHighlight,
		ControlBannerHome,
		ControlBannerNext1,
		HideCPBarFullFlash,
		HideEndOfBattleContinuePrompt,
		HideHUDText,
		LaneArrows,
		NextCardHighlight,
		ReplayBack,
		SettingsBack,
		TheaterInfoBack,
		TryAgain,
		TutorialCharacterRaisedBubble,
		TutorialOverlayCharacter
	}

	public enum TabHighlight
	{
		Tab_BattleHome
	}

	private static readonly HashSet<States> _enabled = new HashSet<States>();
	private static readonly HashSet<TabHighlight> _tabs = new HashSet<TabHighlight>();

	public static string HighlightedCard;

	private enum Labels
	{
		HighlightedCard
	}

	public GUITutorialHighlight()
	{
		AddStates( typeof( States ), GetBooleanStateTable<States>(), state => BooleanStates[_enabled.Contains( (States)state ) ? 1 : 0] );
		AddStates( typeof( TabHighlight ), GetBooleanStateTable<TabHighlight>(), tab => BooleanStates[_tabs.Contains( (TabHighlight)tab ) ? 1 : 0] );
		AddLabels( typeof( Labels ), label => HighlightedCard ?? string.Empty );
	}

	public static void EnableHighlight( States state )
	{
		_enabled.Add( state );
	}

	public static void DisableHighlight( States state )
	{
		_enabled.Remove( state );
	}

	public static void SetTabHighlight( TabHighlight tab )
	{
		_tabs.Add( tab );
	}

	public static void ClearTabHighlight( TabHighlight tab )
	{
		_tabs.Remove( tab );
	}
}
