/*
 * Runs a scripted third battle that can start only once "CardUse2" is complete. OnStarted forces
 * the opponent, crate reward and card order, turns off the battle timer and keeps the AI off;
 * Cleanup undoes these on complete or reset. OnGUIEvent is a state machine keyed by event strings,
 * some of them sent by itself through ScheduleTriggerCallback, with _textState choosing the
 * overlay text and what "TutorialCharacterHidden" does next. In battle, an enemy tank is spawned
 * and time is frozen, then the Bazooka card is highlighted, then time resumes with the AI enabled
 * three seconds later. A win completes the tutorial and a loss offers a retry through matchmaking.
 */
using UnityEngine;

public class Tutorial_Battle3 : TutorialDefinition
{
    /// <summary>
    /// Each member's name is the key passed to the tutorial panels, because ToString of the current
    /// value is what gets displayed, so renaming a member changes which text is looked up.
    /// </summary>
    private enum TextState
    {
        Battle3_Intro = 0,
        Battle3_BattleStart = 1,
        Battle3_EnemyTankDeploy = 2,
        Battle3_AdditionalInfo = 3,
        Battle3_EndOfBattle = 4,
        Battle_Redirect = 5,
        EndOfBattleDefeat = 6
    }

    /// <summary>
    /// Holds the current step, so a repeated event such as "TutorialCharacterHidden" can move the
    /// script on differently at each stage.
    /// </summary>
    private TextState _textState = TextState.Battle3_Intro;

    public Tutorial_Battle3() : base("Battle3")
    {

    }

    /// <summary>
    /// Unlocks only after the "CardUse2" tutorial is done.
    /// </summary>
    public override bool CanBeStarted()
    {
        return HasTutorialBeenCompleted("CardUse2");
    }
    
    /// <summary>
    /// The overrides set here are static and stay in force beyond this object, so Cleanup must
    /// reset each one.
    /// </summary>
    protected override void OnStarted()
    {
        Debug.Log("Tutorial_Battle3");

        // Turn on highlights.
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ReplayBack);
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.SettingsBack);
        // Cleared again by "UnitPlaced" or by dismissing the Bazooka step, whichever happens
        // first.
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
        GUITutorialHighlight.SetTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);
        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.BeginBattle);

        // Make sure that we get the correct crates.
        CrateManager.ForcedCrateReward = "Tutorial3";

        // Setup the AI so that we know what is happening
        LocalAI.ForcedAI = GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial3");

        // Disable battle timer
        BattleState.BattleTimerDisabled = true;

        // Disable AI until battle starts.
        LocalAI.Enabled = false;
        
        // Reorder player's deck so that tutorial works the way that we want it.
        BattleRoom.LocalPlayerCardIndices = GetStartingCardOrder();

        // These checks replay the visibility events for a screen that is already open when the
        // tutorial starts, so it gets the same handling as if its event had just fired.
        if (GUIHelper.IsUIVisble("BattleHome"))
        {
            OnGUIEvent("BattleHomeVisible");
        }

        if (GUIHelper.IsUIVisble("DeckManagement"))
        {
            OnGUIEvent("BattleHomeHidden");
        }
    }

    /// <summary>
    /// Dispatches on the event name and ignores any name not listed.
    /// </summary>
    public override void OnGUIEvent(string guiEvent)
    {
        switch (guiEvent)
        {
            case "BattleButtonPressed":
                DeltaDNASystem.TutorialEvent.Send(this, "7.005");
                GUIHelper.SetUIVisible("TutorialCharacter", false);
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;
            // Also reached from OnStarted and "TheaterInfoHidden". It always resets the text to
            // the intro and sends the intro analytics step again.
            case "BattleHomeVisible":
                if (GUIHelper.IsUIVisble("BattleHome"))
                {
                    SetGUIObjectState("BattleHome/BattleHome/TutorialCharTheaterState", "InTutorial");
                }

                _textState = TextState.Battle3_Intro;
                DisplayTutorialOverlayPanel(_textState.ToString());
                DeltaDNASystem.TutorialEvent.Send(this, "7.0");
                // The overlay character highlight is used only in portrait, and "BattleHomeHidden"
                // removes it again, also only in portrait.
                if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                }
                break;
            case "BattleHomeHidden":
                _textState = TextState.Battle3_Intro;
                DisplayTutorialOverlayPanel(_textState.ToString());
                if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                {
                    GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                }
                break;
            // The world arrow at (-5, 0, 5) and the forced enemy MediumTank spawn at fixed-point
            // (-5, 5) use the same x and second coordinate, so the arrow points at the new tank.
            case "BattleUIVisible":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                _textState = TextState.Battle3_EnemyTankDeploy;
                DisplayTutorialPanel(_textState.ToString());
                SpawnWorldArrow3d("UI/TutorialWorldHighlight", new Vector3(-5, 0, 5));
                ForceAISpawn("MediumTank", new FixedVector2(FixedFloat.FromIntValue(-5), FixedFloat.FromIntValue(5)));
                
                DeltaDNASystem.TutorialEvent.Send(this, "7.01");
                // One second later the "DelayBattlePause" case sets the time multiplier to 0,
                // freezing the battle while the deploy text is read.
                ScheduleTriggerCallback(1f, "DelayBattlePause");
                break;
            // Placing a unit restarts time at 1.0 and schedules "DelayAIEnabled" three seconds
            // later. The Battle3_BattleStart dismissal below does the same, so either path gets
            // the battle moving.
            case "UnitPlaced":
                GUIHelper.SetUIVisible("TutorialCharacter", false);
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                DeltaDNASystem.TutorialEvent.Send(this, "7.03");
                GameSimulation.Instance.SetTimeMultiplier(1.0d);
                ScheduleTriggerCallback(3f, "DelayAIEnabled");
                ClearCardHighlights();

                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
                
                break;
            case "TutorialCharacterHidden":
                {
                    // Only the states listed react. Dismissing the character during any other text
                    // does nothing.
                    switch (_textState)
                    {
                        // Second dismissal. It shows the additional-info overlay, which
                        // "DelayCloseOverlay" hides after 6 seconds, unfreezes time and turns the
                        // AI on 3 seconds later.
                        case TextState.Battle3_BattleStart:
                            {
                                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleCardHighlight);
                               
                                _textState = TextState.Battle3_AdditionalInfo;
                                DisplayTutorialOverlayPanel(_textState.ToString());
                                ScheduleTriggerCallback(6f, "DelayCloseOverlay");

                                DeltaDNASystem.TutorialEvent.Send(this, "7.03");
                                GameSimulation.Instance.SetTimeMultiplier(1.0d);
                                ScheduleTriggerCallback(3f, "DelayAIEnabled");
                                ClearCardHighlights();

                                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);

                                break;
                            }

                        // First dismissal after the tank deploy text. It removes the world arrow
                        // and moves on to the Bazooka card step.
                        case TextState.Battle3_EnemyTankDeploy:
                            {
                                ClearWorldArrows();
                                _textState = TextState.Battle3_BattleStart;
                                DisplayTutorialOverlayPanel(_textState.ToString());

                                SetupCardHighlight("Bazooka");

                                DeltaDNASystem.TutorialEvent.Send(this, "7.02");

                                break;
                            }

                        // Dismissing the defeat text starts a fresh single-player ranked match.
                        // The AI is switched off so that it stays idle until the next battle's
                        // start sequence enables it.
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
            // Only the exact state "LocalPlayerWins" counts as a win. Any other value takes the
            // defeat branch.
            case "DelayEndOfBattleUIOpen":                
                string battleState = GetGUIState("BattleState", "BattleState");

                // TryAgain is cleared first so that a highlight left from an earlier defeat does
                // not linger; only the defeat branch turns it back on.
                GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);
                
                if (battleState == "LocalPlayerWins")
                {
                    // The end-of-battle highlights are enabled after this call. If OnComplete runs
                    // from Complete, its Cleanup disables each of them, so moving them above this
                    // line would lose them.
                    Complete();

                    if (GUIRootScaler.Instance.orientation == GUIRootScaler.Orientation.Portrait)
                    {
                        GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
                    }

                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);
                    _textState = TextState.Battle3_EndOfBattle;
                    DisplayTutorialOverlayPanel(_textState.ToString());
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.ControlBannerHome);

                    DeltaDNASystem.TutorialEvent.Send(this, "7.04");
                }
                else
                {
                    _textState = TextState.EndOfBattleDefeat;
                    DisplayTutorialOverlayPanel(_textState.ToString());
                    GUITutorialHighlight.EnableHighlight(GUITutorialHighlight.States.TryAgain);
                    DeltaDNASystem.TutorialEvent.Send(this, "7.031");
                }
                break;
            // Leaving Battle Home shows the redirect text. Coming back to Battle Home does nothing
            // in this case.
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
            // Restores the intro by replaying "BattleHomeVisible", which also sends its analytics
            // step again.
            case "TheaterInfoHidden":
                OnGUIEvent("BattleHomeVisible");
                break;
            case "DelayCloseOverlay":
                GUIHelper.SetUIVisible("TutorialCharacterOverlay", false);
                break;
            case "DelayBattlePause":
                GameSimulation.Instance.SetTimeMultiplier(0);
                break;
            case "DelayAIEnabled":
                LocalAI.Enabled = true;
                break;
        }
    }

    /// <summary>
    /// Swaps the overlay to the text that sends the player back to the battle screen.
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
    /// Called from both OnComplete and OnReset. It reverts every static override set in OnStarted
    /// and disables every highlight this tutorial can turn on.
    /// </summary>
    private void Cleanup()
    {
        ClearWorldArrows();

        // Setting this to null drops the forced card order that OnStarted installed.
        BattleRoom.LocalPlayerCardIndices = null;
        LocalAI.ForcedAI = null;
        CrateManager.ForcedCrateReward = null;
        BattleState.BattleTimerDisabled = false;

        GUITutorialHighlight.ClearTabHighlight(GUITutorialHighlight.TabHighlight.Tab_BattleHome);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ReplayBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.SettingsBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TheaterInfoBack);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BattleCardHighlight);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideCPBarFullFlash);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.BeginBattle);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TryAgain);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.ControlBannerHome);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialCharacterRaisedBubble);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.TutorialOverlayCharacter);
        GUITutorialHighlight.DisableHighlight(GUITutorialHighlight.States.HideEndOfBattleContinuePrompt);
    }

    /// <summary>
    /// Returns six deck indices in the order Riflemen, Bazooka, LightTank, MachinegunNest, Rocket,
    /// MediumTank. For a deck [Bazooka, Riflemen, Rocket, LightTank, MediumTank, MachinegunNest]
    /// the result is [1, 0, 3, 5, 2, 4].
    /// </summary>
    private int[] GetStartingCardOrder()
    {
        // The size is fixed at 6 whatever the deck length. A card id that is absent leaves its
        // slot at 0, and a duplicate id keeps the last index found.
        int[] cardIndices = new int[6];

        // Order cards by id
        Card[] deckCards = PlayerManager.Instance.DefaultPlayer.CurrentDeck.GetCards();
        for (int i = 0; i < deckCards.Length; ++i)
        {
            if (deckCards[i].Id == "Riflemen")
            {
                cardIndices[0] = i;
            }
            else if (deckCards[i].Id == "LightTank")
            {
                cardIndices[2] = i;
            }
            else if (deckCards[i].Id == "Rocket")
            {
                cardIndices[4] = i;
            }
            else if (deckCards[i].Id == "MachinegunNest")
            {
                cardIndices[3] = i;
            }
            else if (deckCards[i].Id == "MediumTank")
            {
                cardIndices[5] = i;
            }
            else if (deckCards[i].Id == "Bazooka")
            {
                cardIndices[1] = i;
            }
        }

        return cardIndices;
    }
}
