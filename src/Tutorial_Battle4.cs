/*
 * Runs a scripted fourth battle that can start only once "CardUse3" is complete. OnStarted forces
 * the opponent and crate reward and leaves the battle timer running, and Cleanup clears those
 * overrides and the highlights on complete or reset. OnGUIEvent reacts to event strings, with
 * _textState choosing the overlay text and what dismissing the tutorial character does. When the
 * battle UI appears, time is frozen and the battle timer highlighted until the player dismisses
 * the character, which restores time and enables the AI. A win completes the tutorial and a loss
 * offers a retry through matchmaking.
 */
using UnityEngine;

public class Tutorial_Battle4 : TutorialDefinition
{
    /// <summary>
    /// Member names double as text keys, because ToString of the current value is passed to the
    /// panel.
    /// </summary>
    private enum TextState
    {
        Battle4_Intro = 0,
        Battle4_BattleStart = 1,
        Battle4_EndOfBattle = 2,
        Battle_Redirect = 3,
        EndOfBattleDefeat = 4
    }

    /// <summary>
    /// Holds the current step, and decides what "TutorialCharacterHidden" does.
    /// </summary>
    private TextState _textState = TextState.Battle4_Intro;

    public Tutorial_Battle4() : base("Battle4")
    {

    }

    /// <summary>
    /// Unlocks only after the "CardUse3" tutorial is done.
    /// </summary>
    public override bool CanBeStarted()
    {
        return HasTutorialBeenCompleted("CardUse3");
    }

    
    protected override void OnStarted()
    {
        Debug.Log("Tutorial_Battle4");

        // Turn on highlights.
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ReplayBack);
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.SettingsBack);
        GUITutorialHighlight.SetTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.BeginBattle);
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);


        // Make sure that we get the correct crates.
        CrateManager.ForcedCrateReward = "Tutorial4";

        // Setup the AI so that we know what is happening
        LocalAI.ForcedAI = GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial4");

        
        // Set back to false because the third battle's tutorial turns the timer off, and the timer
        // is the subject of this battle's start text.
        BattleState.BattleTimerDisabled = false;

        // Replays the visibility events for a screen that is already open when the tutorial
        // starts.
        if (GUIHelper.IsUIVisble("BattleHome"))
        {
            OnGUIEvent("BattleHomeVisible");
        }

        if (GUIHelper.IsUIVisble("DeckManagement"))
        {
            OnGUIEvent("BattleHomeHidden");
        }
    }

    public override void OnGUIEvent(string guiEvent)
    {
        switch (guiEvent)
        {
            case "BattleButtonPressed":
                DeltaDNASystem.TutorialEvent.Send(this, "11.005");
                GUIHelper.SetUIVisible("TutorialCharacter", false);
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;
            // Also reached from OnStarted and "TheaterInfoHidden". It resets the text to the intro
            // and, in portrait only, highlights the overlay character.
            case "BattleHomeVisible":
                if (GUIHelper.IsUIVisble("BattleHome"))
                {
                    SetGUIObjectState("BattleHome/BattleHome/TutorialCharTheaterState", "InTutorial");
                }
                _textState = TextState.Battle4_Intro;
                DisplayTutorialOverlayPanel(_textState.ToString());
                DeltaDNASystem.TutorialEvent.Send(this, "11.0");
                if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                }
                break;
            case "BattleHomeHidden":
                _textState = TextState.Battle4_Intro;
                DisplayTutorialOverlayPanel(_textState.ToString());
                if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
                    GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                }
                break;
            // The BattleTimer highlight and the zero time multiplier both last until the
            // Battle4_BattleStart dismissal below undoes them.
            case "BattleUIVisible":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.BattleTimer);
                _textState = TextState.Battle4_BattleStart;
                DisplayTutorialPanel(_textState.ToString());
                GameSimulation.Instance.SetTimeMultiplier(0);
                DeltaDNASystem.TutorialEvent.Send(this, "11.01");
                break;
            case "TutorialCharacterHidden":
                {
                    // Only these two states react to the character being dismissed; any other
                    // state does nothing.
                    switch (_textState)
                    {
                        // Resumes time at 1 and turns the AI on at once, with no delay.
                        case TextState.Battle4_BattleStart:
                            {
                                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleTimer);
                                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
                                GameSimulation.Instance.SetTimeMultiplier(1);
                                LocalAI.Enabled = true;
                                break;
                            }
                        // Dismissing the defeat text starts a new single-player ranked match, with
                        // the AI off until the next battle start enables it.
                        case TextState.EndOfBattleDefeat:
                            {
                                GameState.Switch<GameState_MatchMaking>();
                                LocalAI.Enabled = false;
                                SetGUIObjectState("HomeStateController", "MatchmakingTraining");

                                MatchMakingManager.Instance.JoinGame(null, BattleRoom.GameType.SinglePlayerRanked);
                                
                                break;
                            }
                    }

                    break;
                }
            case "EndOfBattleUIOpen":
                break;
            case "DelayEndOfBattleUIOpen":

                // Only the exact state "LocalPlayerWins" counts as a win; any other value is
                // treated as a defeat.
                string battleState = GetGUIState("BattleState", "BattleState");

                // Clears a TryAgain highlight left by an earlier defeat; only the defeat branch
                // turns it back on.
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);

                if (battleState == "LocalPlayerWins")
                {
                    // The highlights below are enabled after Complete, so Cleanup running from
                    // OnComplete would not wipe them.
                    Complete();

                    if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                    {
                        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                    }
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ControlBannerHome);
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);

                    _textState = TextState.Battle4_EndOfBattle;
                    DisplayTutorialOverlayPanel(_textState.ToString());

                    DeltaDNASystem.TutorialEvent.Send(this, "11.02");
                }
                else
                {
                    _textState = TextState.EndOfBattleDefeat;
                    DisplayTutorialOverlayPanel(_textState.ToString());
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TryAgain);
                    DeltaDNASystem.TutorialEvent.Send(this, "11.011");
                }

                break;
            // Any tab other than Battle Home swaps in the redirect text, and returning to Battle
            // Home does not restore the intro here.
            case "TabChanged":
                if (GetCurrentTab() != CurrentHomeTab.BattleHome)
                {
                    DisplayBattleRedirect();
                }
                break;
            case "TheaterInfoVisible":
                GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TheaterInfoBack);
                DisplayBattleRedirect();
                break;
            // Replaying "BattleHomeVisible" restores the intro text and sends its analytics step
            // again.
            case "TheaterInfoHidden":
                OnGUIEvent("BattleHomeVisible");
                break;
            case "DelayCloseOverlay":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;
        }
    }

    /// <summary>
    /// Shows the text that points the player back to the battle screen.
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
    /// Called from both OnComplete and OnReset. It clears the forced opponent and crate reward and
    /// disables the highlights this tutorial uses.
    /// </summary>
    private void Cleanup()
    {
        LocalAI.ForcedAI = null;
        CrateManager.ForcedCrateReward = null;

        GUITutorialHighlight.ClearTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ReplayBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.SettingsBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TheaterInfoBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BeginBattle);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleTimer);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ControlBannerHome);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);


    }
}
