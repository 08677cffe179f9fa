/*
 * Runs the second battle tutorial as a step machine fed by named GUI events, with _textState
 * choosing the panel and how each event is read. OnStarted disables the battle timer, forces
 * opponent, crate reward and hand, and restricts home UI. It then replays "BattleHomeVisible" or
 * "BattleHomeHidden" for whichever screen is already open. In battle, dismissing the character
 * moves from all cards to the Rocket card to the MediumTank card, and placing a unit then enables
 * the AI. Leaving the battle tab or opening theater info shows a redirect panel, and Cleanup
 * reverses everything on completion or reset.
 */
using UnityEngine;


public class Tutorial_Battle2 : TutorialDefinition
{
	private enum TextState
	{
		Battle2_StartBattle,
		Battle2_Cards,
		Battle2_NextCard,
		Battle2_SelectMediumTank,
        Battle2_CPReminder,
        Battle2_ContinueBattle,
		Battle2_EndOfBattle,
        Battle_Redirect,
        EndOfBattleDefeat
	}
	
	/// <summary>
	/// OnStarted does not reset this; it takes a real step only when a BattleHome or battle UI
	/// event assigns one.
	/// </summary>
	private TextState _textState = TextState.Battle2_Cards;
	
    public Tutorial_Battle2() : base("Battle2")
    {
    }

    /// <summary>
    /// Available only once the tutorial named "CardUse1" has been completed.
    /// </summary>
    public override bool CanBeStarted()
    {
        return HasTutorialBeenCompleted("CardUse1");
    }
	
    protected override void OnStarted()
    {		
		BattleState.BattleTimerDisabled = true;
		
        CrateManager.ForcedCrateReward = "Tutorial2";

        // Force the AI to spawn something slowly enough that the tutorial won't get confused
        LocalAI.Enabled = false;
        LocalAI.ForcedAI = GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial2");

        // Force a starting hand
        BattleRoom.LocalPlayerCardIndices = GetStartingCardOrder();
        
        // Disable some UI that the newbie isn't ready for yet
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ReplayBack);
		GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.SettingsBack);
		GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
        GUITutorialHighlight.SetTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);
		GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.BeginBattle);
		
		// Check to see the UI state and react accordingly
		if (GUIHelper.IsUIVisble("BattleHome")) { OnGUIEvent("BattleHomeVisible"); }
		// An open DeckManagement screen is treated as "BattleHomeHidden", which shows the same
		// StartBattle panel without the portrait overlay character.
		if (GUIHelper.IsUIVisble("DeckManagement")) { OnGUIEvent("BattleHomeHidden"); }
        DeltaDNASystem.TutorialEvent.Send(this, "4.0");
    }

    public override void OnGUIEvent(string guiEvent)
    {
        switch (guiEvent)
        {
            // Hides both character panels when the battle button is pressed; the step itself does
            // not change.
            case "BattleButtonPressed":
                DeltaDNASystem.TutorialEvent.Send(this, "4.005");
                GUIHelper.SetUIVisible("TutorialCharacter", false);
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;
			
			case "BattleHomeVisible":
				// Checked again because this case is also replayed from "TheaterInfoHidden", when
				// BattleHome may not be showing.
				if (GUIHelper.IsUIVisble("BattleHome"))
				{
					SetGUIObjectState("BattleHome/BattleHome/TutorialCharTheaterState", "InTutorial");
				}
				
				_textState = TextState.Battle2_StartBattle;
				DisplayTutorialOverlayPanel(_textState.ToString());
				
				if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
				{
					GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
				}
				break;
			
			case "BattleHomeHidden":
				_textState = TextState.Battle2_StartBattle;
				DisplayTutorialOverlayPanel(_textState.ToString());
				
				if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
				{
					GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
				}
				break;
				
			case "BattleUIVisible":
				GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
				
				// Entering battle resets the step to Cards and highlights every battle card. The
				// AI stays off until "ShowTutorialCharacterContinueBattle" enables it.
				_textState = TextState.Battle2_Cards;
				DisplayTutorialPanel(_textState.ToString());
				if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
				{
					GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
				}
				
                HighlightAllBattleCards();
				GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.BattleCardHighlight);

                LocalAI.Enabled = false;
				break;
			
			case "UnitPlaced":
				// Only a placement in the SelectMediumTank step counts; a unit placed while Cards
				// or NextCard is shown does not advance the tutorial.
				if (_textState == TextState.Battle2_SelectMediumTank)
				{
                    DeltaDNASystem.TutorialEvent.Send(this, "4.03");
                    GUIHelper.SetUIVisible("TutorialCharacter", false);
					GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
					
					ClearCardHighlights();

					GameSimulation.Instance.SetTimeMultiplier(1f);
					
					ScheduleTriggerCallback(0.75f, "ShowTutorialCharacterContinueBattle");
				}
				break;

            // Arrives 0.75 after the placement. It enables the AI and queues "DelayCloseOverlay"
            // to hide the overlay after 5.
            case "ShowTutorialCharacterContinueBattle":					
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
				_textState = TextState.Battle2_ContinueBattle;
                DisplayTutorialOverlayPanel(_textState.ToString());
                ScheduleTriggerCallback(5, "DelayCloseOverlay");

                LocalAI.Enabled = true;						
				break;

            case "TutorialCharacterHidden":
                // Steps by current state. StartBattle, ContinueBattle, Battle_Redirect and the
                // other states without a branch make a dismissal do nothing.
                switch (_textState)
                {
                    case TextState.Battle2_Cards:
                        _textState = TextState.Battle2_NextCard;
                        DisplayTutorialPanel(_textState.ToString());
                        DeltaDNASystem.TutorialEvent.Send(this, "4.01");

                        ClearCardHighlights();
                        SetupCardHighlight("Rocket");
                        break;
                    case TextState.Battle2_NextCard:
                        _textState = TextState.Battle2_SelectMediumTank;
                        DisplayTutorialOverlayPanel(_textState.ToString());
                        SetupCardHighlight("MediumTank");
                        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleCardHighlight);
                        break;
                    case TextState.EndOfBattleDefeat:
                        // After a loss, dismissing the character starts a fresh match through
                        // matchmaking while this tutorial keeps running.
                        GameState.Switch<GameState_MatchMaking>();
						LocalAI.Enabled = false;
						SetGUIObjectState("HomeStateController", "MatchmakingTraining");
                        Singleton<MatchMakingManager>.Instance.JoinGame(null, BattleRoom.GameType.SinglePlayerRanked);
                        break;
                }
                break;

            case "EndOfBattleUIOpen":
                break;

            case "DelayEndOfBattleUIOpen":
                // Any GUI state other than "LocalPlayerWins" counts as a defeat, and TryAgain is
                // cleared first so only the latest result shows it.
                string battleState = GetGUIState("BattleState", "BattleState");
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);

                if (battleState == "LocalPlayerWins")
					{
                	// Completion happens only on a win, so a defeat leaves the tutorial active for
                	// the retry.
                	Complete();

                	if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
						GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
					}

                	_textState = TextState.Battle2_EndOfBattle;
                	DisplayTutorialOverlayPanel(_textState.ToString());
                    DeltaDNASystem.TutorialEvent.Send(this, "4.05");
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ControlBannerHome);
					}
                else
                {
                    _textState = TextState.EndOfBattleDefeat;
                    DisplayTutorialOverlayPanel(_textState.ToString());
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TryAgain);
                    DeltaDNASystem.TutorialEvent.Send(this, "4.041");
                }
                break;
			
			case "DelayCloseOverlay":
				GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
			break;
			
			case "TabChanged":
				// Switching to any tab other than BattleHome overwrites the step with
				// Battle_Redirect. Switching back does nothing here, so the redirect panel stays
				// until another event sets a step.
				if (GetCurrentTab() != TutorialDefinition.CurrentHomeTab.BattleHome)
					{
						DisplayBattleRedirect();
					}
			break;

            case "TheaterInfoVisible":
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TheaterInfoBack);
                DisplayBattleRedirect();
                break;
			
			// Replays "BattleHomeVisible", which also resets the step to StartBattle.
			case "TheaterInfoHidden":
				OnGUIEvent("BattleHomeVisible");
			break;
        }
    }
	
	/// <summary>
	/// Used by the tab and theater-info handlers. Because it replaces _textState, a later
	/// "TutorialCharacterHidden" finds no branch until a UI event sets a real step.
	/// </summary>
	private void DisplayBattleRedirect()
	{
        _textState = TextState.Battle_Redirect;
		DisplayTutorialOverlayPanel(_textState.ToString());
	}

    protected override void OnComplete()
    {
        Cleanup();
    }

    protected override void OnReset()
    {
        Cleanup();
    }

    /// <summary>
    /// Shared by completion and reset. It reverses OnStarted's settings, clears the BattleHome tab
    /// highlight and switches off each highlight state this tutorial enables.
    /// </summary>
    private void Cleanup()
    {
        //set battle timer to enabled
        BattleState.BattleTimerDisabled = false;
		
        LocalAI.Enabled = true;
        LocalAI.ForcedAI = null;

        CrateManager.ForcedCrateReward = null;
        BattleRoom.LocalPlayerCardIndices = null;

        GUITutorialHighlight.ClearTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);

        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ReplayBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.SettingsBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TheaterInfoBack);

        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.NextCardHighlight);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleCardHighlight);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleAllCardHighlight);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ControlBannerHome);
		GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BeginBattle);
		
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
    }

    /// <summary>
    /// Maps five hand slots to deck indices: 0 Riflemen, 1 MediumTank, 2 LightTank, 3
    /// MachinegunNest, 4 Rocket. A deck of MediumTank, Rocket, Riflemen, LightTank, MachinegunNest
    /// yields {2, 0, 3, 4, 1}. An id missing from the deck leaves its slot at 0, and a duplicate id
    /// keeps the last index found.
    /// </summary>
    private int[] GetStartingCardOrder()
    {
        int[] startingHand = new int[5];

        Card[] cards = Singleton<PlayerManager>.Instance.DefaultPlayer.CurrentDeck.GetCards();
        for (int index = 0; index < cards.Length; ++index)
        {
            if (cards[index].Id == "Riflemen") startingHand[0] = index;
            else if (cards[index].Id == "LightTank") startingHand[2] = index;
            else if (cards[index].Id == "Rocket") startingHand[4] = index;
            else if (cards[index].Id == "MachinegunNest") startingHand[3] = index;
            else if (cards[index].Id == "MediumTank") startingHand[1] = index;
        }

        return startingHand;
    }
}
